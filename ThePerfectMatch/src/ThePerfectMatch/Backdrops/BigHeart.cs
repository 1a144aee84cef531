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

    public BigHeart(Scene scene, Image image)
    {
        Img = image;
        Img.Pos_Cntr = Img.Scl_Cntr = Img.Rtn_Cntr = new Microsoft.Xna.Framework.Vector3(.5f, .5f, 0);
        Movement_Timer = new Timer(scene.Time_Manager);
        // Movement plays once, from below the screen to above it; Animation restarts it.
        Movement_Timer.OnLimitReach = LimitAction.Stop;
        Movement_Timer.Set_Limit(TimeSpan.FromSeconds(8));
        // Sway and pulse repeat for as long as the heart exists.
        Sway_Timer = new Timer(scene.Time_Manager);
        Sway_Timer.OnLimitReach = LimitAction.Reset;
        Sway_Timer.Set_Limit(TimeSpan.FromSeconds(3));
        Sway_Timer.Play();
        Pulse_Timer = new Timer(scene.Time_Manager);
        Pulse_Timer.OnLimitReach = LimitAction.Reset;
        Pulse_Timer.Set_Limit(TimeSpan.FromSeconds(1));
        Pulse_Timer.Play();
        // Rise: eases out of the start, from 0 (below the screen) to 1 (above it).
        Movement_Path = new GuidedPoint[] { new GuidedPoint(0, 0, 40, 0), new GuidedPoint(1, 100, 0, 0) };
        // Pulse: a beat, a smaller second beat, then a rest at normal size.
        Pulse_Path = new GuidedPoint[] { new GuidedPoint(1, 0, 50, 0), new GuidedPoint(1.1f, 15, 50, 0), new GuidedPoint(1, 15, 50, 0), new GuidedPoint(1.05f, 15, 50, 0), new GuidedPoint(1, 15, 0, 0) };
        // Sway: left to right and back, eased at both ends, so the loop joins smoothly.
        Sway_Path = new GuidedPoint[] { new GuidedPoint(-1, 0, 100, 0), new GuidedPoint(1, 50, 100, 0), new GuidedPoint(-1, 50, 0, 0) };
    }

    public void Animation(Random random)
    {
        // The movement timer is idle before the first call and once it stops at its limit, so a
        // new heart starts below the screen with a random place, size and sway. On the first call
        // the timer is still at 0 and the heart starts part of the way up, to fill the screen.
        if (!Movement_Timer.IsActive)
        {
            TimeSpan start = Movement_Timer.Get_Time() == TimeSpan.Zero ? TimeSpan.FromMilliseconds(random.Next(0, 8000)) : TimeSpan.Zero;
            Decrease_Scale = (float)random.NextDouble() * 0.6f;
            // Smaller hearts look further away: fainter and slower.
            Opacity = 1f - Decrease_Scale;
            Movement_Timer.Speed = 1.5f - Decrease_Scale;
            End_X = random.Next(0, 1280);
            End_Y = -Img.Txtr.Height;
            Sway = random.Next(20, 60);
            Rotation = 0.1f + (float)random.NextDouble() * 0.2f;
            Movement_Timer.Play();
            Movement_Timer.Set_Time(start);
        }

        float sway = Tool.Path(Tool.GetPercent(Tool.GetMilliseconds(Sway_Timer.Get_Time()), Tool.GetMilliseconds(Sway_Timer.Get_Limit())), Sway_Path);
        Sway_Pos = Sway * sway;
        Img.Pos.X = End_X + Sway_Pos;
        Img.Pos.Y = Tool.TweenValues(720 + Img.Txtr.Height, End_Y, Tool.Path(Tool.GetPercent(Tool.GetMilliseconds(Movement_Timer.Get_Time()), Tool.GetMilliseconds(Movement_Timer.Get_Limit())), Movement_Path), 1f);
        // Tilts into the sway.
        Img.Rtn.Z = Rotation * sway;
        Img.Scl.X = Img.Scl.Y = Tool.Path(Tool.GetPercent(Tool.GetMilliseconds(Pulse_Timer.Get_Time()), Tool.GetMilliseconds(Pulse_Timer.Get_Limit())), Pulse_Path) - Decrease_Scale;
        Img.Opacity = Opacity;
    }
}
