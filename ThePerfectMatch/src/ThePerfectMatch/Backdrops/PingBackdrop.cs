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

        public override void Load()
        {
            base.Load();

            // Orange to yellow and back: Update tweens only green, and BGColor_Timer reverses.
            Screen.BG_Color = new COLOR(1f, Tool.GetPercent(174f, 255f), 0f);

            Ping_Layer = new Layer();
            Scene_Layer.Add_Layer(Ping_Layer);
            Pings = new Ping[10];
            for (int i = 0; i < Pings.Length; i++)
            {
                Image image = new Image(Load_Texture2D("Game/Menus/Backdrop/Ping"));
                image.Pos_Cntr = image.Scl_Cntr = image.Rtn_Cntr = new Vector3(.5f, .5f, 0);
                image.Add_to_Layer(Ping_Layer);
                Pings[i] = new Ping(this, image);
            }

            BGColor_Timer = new Timer(Time_Manager);
            BGColor_Timer.OnLimitReach = LimitAction.Reverse;
            BGColor_Timer.Set_Limit(TimeSpan.FromSeconds(5f));
            BGColor_Timer.Play();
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

        public void Animation(Random random)
        {
            // The scale timer is idle before the first call and again once it stops at 2 s, so a
            // new ping starts at a random place and size. On the first call it is still at 0, and
            // the ping starts part-way through so the pings are out of step with each other.
            if (!Scale_Timer.IsActive)
            {
                double start = Scale_Timer.Get_Time() == TimeSpan.Zero ? random.Next(0, 2000) : 0;
                Scale = 1f + (float)random.NextDouble() * 2f;
                Img.Pos.X = random.Next(0, 1280);
                Img.Pos.Y = random.Next(0, 720);
                Scale_Timer.Play();
                Scale_Timer.Set_Time(TimeSpan.FromMilliseconds(start));
                Opacity_Timer.Play();
                Opacity_Timer.Set_Time(TimeSpan.FromMilliseconds(start % 1000));
            }

            // Grows from nothing to Scale over Scale_Timer, and fades out over each Opacity_Timer
            // cycle (twice per ping).
            Img.Scl.X = Img.Scl.Y = Tool.TweenValues(0f, Scale, Tool.GetMilliseconds(Scale_Timer.Get_Time()), Tool.GetMilliseconds(Scale_Timer.Get_Limit()));
            Img.Opacity = Tool.TweenValues(1f, 0f, Tool.GetMilliseconds(Opacity_Timer.Get_Time()), Tool.GetMilliseconds(Opacity_Timer.Get_Limit()));
        }
    }
}
