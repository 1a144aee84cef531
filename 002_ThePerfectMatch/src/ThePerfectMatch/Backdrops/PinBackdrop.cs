using System;
using Microsoft.Xna.Framework;
using ThePerfectMatch.Scenes;
using GameFrame;
using GameFrame.Nodes;
using GameFrame.Nodes.Elements;

namespace ThePerfectMatch.Backdrops
{
    class PinBackdrop : Backdrop
    {
        Pin[] Pins;

        Layer Pin_Layer;

        Image Gradient_Overlay;

        Image Pin_Large;

        Timer BGColor_Timer;

        GuidedPoint[] BGColor_Path;

        public PinBackdrop(SceneManager scene_manager, string name)
            : base(scene_manager, name)
        {
        }
    }

    /// <summary>
    /// One floating pin in the pin backdrop. It starts at a quarter scale.
    /// </summary>
    public class Pin
    {
        public Image Img;

        float Scale_Start = 0.25f;
        float Movement;
        float Rotation;
        float End_X;
        float End_Y;

        Timer Movement_Timer;
        Timer Opacity_Timer;

        public Pin(Scene scene, Image image)
        {
            Img = image;
            Movement_Timer = new Timer(scene.Time_Manager);
            // Movement plays once over 2 s and then stops.
            Movement_Timer.OnLimitReach = LimitAction.Stop;
            Movement_Timer.Set_Limit(TimeSpan.FromSeconds(2f));
            Movement_Timer.Play();
            Opacity_Timer = new Timer(scene.Time_Manager);
            // Opacity resets every 1 s, so its cycle repeats for as long as the pin exists.
            Opacity_Timer.OnLimitReach = LimitAction.Reset;
            Opacity_Timer.Set_Limit(TimeSpan.FromSeconds(1f));
            Opacity_Timer.Play();
        }
    }
}
