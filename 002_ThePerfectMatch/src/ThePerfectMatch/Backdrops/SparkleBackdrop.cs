using GameFrame.Nodes.Elements;
using System;

namespace ThePerfectMatch.Backdrops
{
    internal class SparkleBackdrop : Scenes.Backdrop
    {
        private Sparkle[] Sparkles;

        private GameFrame.Nodes.Layer Sparkle_Layer;

        private GameFrame.Nodes.Elements.Image Gradient_Overlay;

        private GameFrame.Timer BGColor_Timer;

        // Constructor
        public SparkleBackdrop(GameFrame.SceneManager scene_manager, string name) : base(scene_manager, name)
        {
        }

        public override void Update()
        {
            // While inactive, nothing here runs, so the sparkles and colours freeze in place.
            if (IsActive == true)
            {
                base.Update();

                // Sparkles must be filled before the first active update, or this loop throws.
                foreach (Sparkle sparkle in Sparkles)
                {
                    sparkle.Animation(RandomGenerator);
                }

                // Each channel is tweened by elapsed time over the timer's limit. GetPercent maps
                // a 0-255 byte to a fraction, e.g. 108/255 is about 0.42 and 59/255 about 0.23.
                Screen.BG_Color.r = GameFrame.Tool.TweenValues(GameFrame.Tool.GetPercent(108, 255), GameFrame.Tool.GetPercent(59, 255), GameFrame.Tool.GetMilliseconds(BGColor_Timer.Get_Time()), GameFrame.Tool.GetMilliseconds(BGColor_Timer.Get_Limit()));
                Screen.BG_Color.g = GameFrame.Tool.TweenValues(GameFrame.Tool.GetPercent(10, 255), GameFrame.Tool.GetPercent(0, 255), GameFrame.Tool.GetMilliseconds(BGColor_Timer.Get_Time()), GameFrame.Tool.GetMilliseconds(BGColor_Timer.Get_Limit()));
                Screen.BG_Color.b = GameFrame.Tool.TweenValues(GameFrame.Tool.GetPercent(120, 255), GameFrame.Tool.GetPercent(156, 255), GameFrame.Tool.GetMilliseconds(BGColor_Timer.Get_Time()), GameFrame.Tool.GetMilliseconds(BGColor_Timer.Get_Limit()));

                // The overlay runs the same two colours in reverse, so it reaches the background's
                // start colour as the background reaches its end colour, and the two cross over
                // midway.
                Gradient_Overlay.Color.r = GameFrame.Tool.TweenValues(GameFrame.Tool.GetPercent(59, 255), GameFrame.Tool.GetPercent(108, 255), GameFrame.Tool.GetMilliseconds(BGColor_Timer.Get_Time()), GameFrame.Tool.GetMilliseconds(BGColor_Timer.Get_Limit()));
                Gradient_Overlay.Color.g = GameFrame.Tool.TweenValues(GameFrame.Tool.GetPercent(0, 255), GameFrame.Tool.GetPercent(10, 255), GameFrame.Tool.GetMilliseconds(BGColor_Timer.Get_Time()), GameFrame.Tool.GetMilliseconds(BGColor_Timer.Get_Limit()));
                Gradient_Overlay.Color.b = GameFrame.Tool.TweenValues(GameFrame.Tool.GetPercent(156, 255), GameFrame.Tool.GetPercent(120, 255), GameFrame.Tool.GetMilliseconds(BGColor_Timer.Get_Time()), GameFrame.Tool.GetMilliseconds(BGColor_Timer.Get_Limit()));
            }
        }
    }

    public class Sparkle
    {
        public Image Img;

        private float Scale;
        
        private float Rotation;

        private GameFrame.Timer Scale_Timer;
        private GameFrame.Timer Opacity_Timer;

        // Constructor
        public Sparkle(GameFrame.Scene scene, Image image)
        {
            Img = image;

            Scale_Timer = new GameFrame.Timer(scene.Time_Manager);
            // Reset repeats the scale cycle every two seconds; opacity below stops at its
            // one-second limit.
            Scale_Timer.OnLimitReach = GameFrame.LimitAction.Reset;
            // Unlike Star, these timers are created without Play, so they stay idle until started
            // elsewhere.
            Scale_Timer.Set_Limit(TimeSpan.FromSeconds(2));

            Opacity_Timer = new GameFrame.Timer(scene.Time_Manager);
            Opacity_Timer.OnLimitReach = GameFrame.LimitAction.Stop;
            Opacity_Timer.Set_Limit(TimeSpan.FromSeconds(1));
        }
    }
}
