/*
 * Draws an animated menu backdrop with three parts: a blue background and a gradient overlay whose
 * colours swap back and forth on a reversing 6 s timer, one large pin that does not move, and 15
 * small pins that each slide, grow and fade toward random points in a 1280 by 720 area. Load
 * builds the images and timers once. Update runs only while the backdrop is active and does two
 * things: it drives each Pin's Animation with the scene's shared random generator, and it
 * re-tweens both colours. Each Pin owns two timers taken from the scene's time manager, and it
 * picks a new target every time its 2 s movement timer stops.
 */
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
        /// <summary>
        /// Filled in Load with 15 entries, each holding its own image and timers.
        /// </summary>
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

        public override void Load()
        {
            base.Load();

            // Blue background; the gradient overlay runs the same two colours the other way.
            Screen.BG_Color = new COLOR(0f, Tool.GetPercent(150f, 255f), Tool.GetPercent(210f, 255f));
            Gradient_Overlay = new Image(Load_Texture2D("Game/Menus/Backdrop/Gradient"));
            Gradient_Overlay.Color = new COLOR(0f, Tool.GetPercent(80f, 255f), Tool.GetPercent(160f, 255f));
            Gradient_Overlay.Add_to_Layer(Scene_Layer);

            // One large pin sits over the overlay and under the small pins.
            Pin_Large = new Image(Load_Texture2D("Game/Menus/Backdrop/Pin_Large"));
            Pin_Large.Pos_Cntr = new Vector3(.5f, .5f, 0);
            Pin_Large.Pos = new Vector3(1000f, 460f, 0.5f);
            Pin_Large.Add_to_Layer(Scene_Layer);

            Pin_Layer = new Layer();
            // A Z of 1 puts the small pins' layer above Pin_Large, whose Z is 0.5.
            Pin_Layer.Pos.Z = 1;
            Scene_Layer.Add_Layer(Pin_Layer);
            Pins = new Pin[15];
            for (int i = 0; i < Pins.Length; i++)
            {
                Image image = new Image(Load_Texture2D("Game/Menus/Backdrop/Pin"));
                // With position, scale and rotation centred, Pin.Animation places the middle of
                // the pin on its target and turns it about itself.
                image.Pos_Cntr = image.Scl_Cntr = image.Rtn_Cntr = new Vector3(.5f, .5f, 0);
                image.Add_to_Layer(Pin_Layer);
                Pins[i] = new Pin(this, image);
            }

            // The colour eases across, holds, and eases back as the timer reverses.
            BGColor_Path = new GuidedPoint[] { new GuidedPoint(0, 0, 100, 0), new GuidedPoint(0, 20, 100, 0), new GuidedPoint(1, 60, 100, 0), new GuidedPoint(1, 20, 0, 0) };
            BGColor_Timer = new Timer(Time_Manager);
            BGColor_Timer.OnLimitReach = LimitAction.Reverse;
            BGColor_Timer.Set_Limit(TimeSpan.FromSeconds(6));
            BGColor_Timer.Play();
        }

        public override void Update()
        {
            // While the backdrop is inactive, nothing here animates, base.Update included.
            if (IsActive)
            {
                base.Update();

                foreach (Pin pin in Pins)
                {
                    // All pins draw from the same RandomGenerator, so they take values from one
                    // sequence in array order.
                    pin.Animation(RandomGenerator);
                }

                // step maps the timer's elapsed share of 6 s through BGColor_Path. At step 0 the
                // background green and blue are 150 and 210 out of 255 and the overlay's are 80
                // and 160; at step 1 the two sets have swapped.
                float step = Tool.Path(Tool.GetPercent(Tool.GetMilliseconds(BGColor_Timer.Get_Time()), Tool.GetMilliseconds(BGColor_Timer.Get_Limit())), BGColor_Path);
                Screen.BG_Color.g = Tool.TweenValues(Tool.GetPercent(150f, 255f), Tool.GetPercent(80f, 255f), step, 1f);
                Screen.BG_Color.b = Tool.TweenValues(Tool.GetPercent(210f, 255f), Tool.GetPercent(160f, 255f), step, 1f);
                // The overlay tweens between the same two colours in the opposite order, so it
                // mirrors the background.
                Gradient_Overlay.Color.g = Tool.TweenValues(Tool.GetPercent(80f, 255f), Tool.GetPercent(150f, 255f), step, 1f);
                Gradient_Overlay.Color.b = Tool.TweenValues(Tool.GetPercent(160f, 255f), Tool.GetPercent(210f, 255f), step, 1f);
            }
        }
    }

    public class Pin
    {
        public Image Img;

        /// <summary>
        /// Pins start at a quarter of full size and reach full size when the move ends.
        /// </summary>
        float Scale_Start = 0.25f;
        float Movement;
        float Rotation;
        /// <summary>
        /// End_X and End_Y are the landing point. While both are still 0, the pin has not been set
        /// up yet.
        /// </summary>
        float End_X;
        float End_Y;

        Timer Movement_Timer;
        Timer Opacity_Timer;

        public Pin(Scene scene, Image image)
        {
            Img = image;
            Movement_Timer = new Timer(scene.Time_Manager);
            // Stop leaves the timer inactive at 2 s, and Animation reads that as the signal to
            // choose a new move.
            Movement_Timer.OnLimitReach = LimitAction.Stop;
            Movement_Timer.Set_Limit(TimeSpan.FromSeconds(2f));
            Movement_Timer.Play();
            Opacity_Timer = new Timer(scene.Time_Manager);
            // Reset restarts the 1 s opacity cycle, which gives two fades for every 2 s move.
            Opacity_Timer.OnLimitReach = LimitAction.Reset;
            Opacity_Timer.Set_Limit(TimeSpan.FromSeconds(1f));
            Opacity_Timer.Play();
        }

        public void Animation(Random random)
        {
            // On the first call End_X and End_Y are still 0, and the pin starts part-way through
            // its move so the pins are out of step; after that, a new move starts once the last
            // one has stopped.
            bool first = End_X == 0 && End_Y == 0;
            if (first || !Movement_Timer.IsActive)
            {
                // start falls somewhere in the first 1999 ms of the first move. The opacity timer
                // takes start % 1000 so its cycle stays in phase: a start of 1500 puts movement at
                // 1.5 s and opacity at 0.5 s.
                double start = first ? random.Next(0, 2000) : 0;
                End_X = random.Next(0, 1280);
                End_Y = random.Next(0, 720);
                Movement = random.Next(40, 120);
                Rotation = (float)random.NextDouble() * MathHelper.TwoPi;
                Movement_Timer.Play();
                Movement_Timer.Set_Time(TimeSpan.FromMilliseconds(start));
                Opacity_Timer.Play();
                Opacity_Timer.Set_Time(TimeSpan.FromMilliseconds(start % 1000));
            }

            // Slides Movement px along its Rotation to End_X/End_Y, growing from Scale_Start to
            // full size, and fades in and out over each opacity cycle.
            float moved = Tool.GetPercent(Tool.GetMilliseconds(Movement_Timer.Get_Time()), Tool.GetMilliseconds(Movement_Timer.Get_Limit()));
            // Example: with Movement 80 and Rotation 0, halfway through (moved 0.5) gives Pos.X =
            // End_X - 40 and Pos.Y = End_Y. At moved 1 the pin sits on its target.
            Img.Pos.X = End_X - (float)Math.Cos(Rotation) * Movement * (1f - moved);
            Img.Pos.Y = End_Y - (float)Math.Sin(Rotation) * Movement * (1f - moved);
            Img.Rtn.Z = Rotation;
            Img.Scl.X = Img.Scl.Y = Tool.TweenValues(Scale_Start, 1f, moved, 1f);
            // The sine of pi times the cycle share is 0 at both ends of each second and 1 in the
            // middle, so opacity does not jump when the timer resets.
            Img.Opacity = (float)Math.Sin(Math.PI * Tool.GetPercent(Tool.GetMilliseconds(Opacity_Timer.Get_Time()), Tool.GetMilliseconds(Opacity_Timer.Get_Limit())));
        }
    }
}
