using GameFrame;
using GameFrame.Nodes.Elements;
using System;
using GameFrame.Nodes;

namespace ThePerfectMatch.Backdrops;

internal class BigHeart
{
    // Object Vars
    public Image Img;
    /// <summary>
    /// Per-heart animation state; Animation draws its random values from the Random passed in by
    /// the backdrop.
    /// </summary>
    private float End_X;
    private float End_Y;
    private float Rotation;
    private float Decrease_Scale;
    private float Sway;
    private float Sway_Pos;
    private float Opacity;

    // Node Vars
    private Timer Movement_Timer;
    private Timer Sway_Timer;
    private Timer Pulse_Timer;
    private GuidedPoint[] Movement_Path;
    private GuidedPoint[] Pulse_Path;
    private GuidedPoint[] Sway_Path;
}
