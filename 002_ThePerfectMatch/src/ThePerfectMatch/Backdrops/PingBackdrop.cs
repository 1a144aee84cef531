using System;
using Microsoft.Xna.Framework;
using ThePerfectMatch.Scenes;
using GameFrame;
using GameFrame.Nodes;
using GameFrame.Nodes.Elements;

namespace ThePerfectMatch.Backdrops
{
    class PingBackdrop : Backdrop
    {
        Ping[] Pings;

        Layer Ping_Layer;

        Timer BGColor_Timer;

        public PingBackdrop(SceneManager scene_manager, string name)
            : base(scene_manager, name)
        {
        }
        
        public override void Update()
        {
            if (IsActive)
            {
                base.Update();
                
                // Each ping is animated with the backdrop's shared random generator.
                foreach (Ping ping in Pings)
                {
                    ping.Animation(RandomGenerator);
                }

                // The background green channel moves between the two GetPercent bounds of 174 and
                // 255 and of 228 and 255, in proportion to BGColor_Timer's elapsed time over its
                // limit.
                Screen.BG_Color.g = Tool.TweenValues(Tool.GetPercent(174f, 255f), Tool.GetPercent(228f, 255f), Tool.GetMilliseconds(BGColor_Timer.Get_Time()), Tool.GetMilliseconds(BGColor_Timer.Get_Limit()));
            }
        }
    }

    /// <summary>
    /// One expanding ping ring in the ping backdrop.
    /// </summary>
    public class Ping
    {
        public Image Img;

        float Scale;

        Timer Scale_Timer;
        Timer Opacity_Timer;

        public Ping(Scene scene, Image image)
        {
            Img = image;
            // Unlike Pin, the constructor does not start these timers. Scaling stops at 2 s, and
            // opacity repeats every 1 s once started.
            Scale_Timer = new Timer(scene.Time_Manager);
            Scale_Timer.OnLimitReach = LimitAction.Stop;
            Scale_Timer.Set_Limit(TimeSpan.FromSeconds(2f));
            Opacity_Timer = new Timer(scene.Time_Manager);
            Opacity_Timer.OnLimitReach = LimitAction.Reset;
            Opacity_Timer.Set_Limit(TimeSpan.FromSeconds(1f));
        }
    }
}
