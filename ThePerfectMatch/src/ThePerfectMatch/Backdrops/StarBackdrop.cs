/*
 * Runs a night-sky backdrop: a background colour that drifts between dark blue and purple, two
 * opposed glow images that pulse against each other, and twenty stars on a layer above them that
 * drift and twinkle. Load creates the images, the paths and the looping timers on the scene's
 * Time_Manager. Update works only while the scene is active: it steps each Star with the shared
 * RandomGenerator, sets both glow opacities from one 4 s timer, and sets the background's red and
 * blue from a reversing 6 s timer. Each Star picks a new end point, angle and brightness whenever
 * its resetting movement timer falls below its stopped opacity timer.
 */
using GameFrame;
using GameFrame.Nodes.Elements;

namespace ThePerfectMatch.Backdrops
{
    internal class StarBackdrop : Scenes.Backdrop
    {
        /// <summary>
        /// Filled in Load and stepped in array order by Update.
        /// </summary>
        private Star[] Stars;

        private GameFrame.Nodes.Layer Stars_Layer;

        private GameFrame.Nodes.Elements.Image Glow_1;

        private GameFrame.Nodes.Elements.Image Glow_2;

        /// <summary>
        /// A single looping timer feeds both glow paths, which keeps the two glows in step.
        /// </summary>
        private Timer GlowBounce_Timer;

        /// <summary>
        /// The two paths are identical except that 0.2 and 0.8 are swapped, which makes one glow's
        /// opacity mirror the other's.
        /// </summary>
        private GuidedPoint[] GlowBounce_1;
        private GuidedPoint[] GlowBounce_2;

        private Timer BGColor_Timer;

        // Constructor
        public StarBackdrop(GameFrame.SceneManager scene_manager, string name) : base(scene_manager, name)
        {
        }

        public override void Load()
        {
            base.Load();

            // Night sky, from dark blue towards purple and back (BGColor_Timer reverses).
            Screen.BG_Color = new COLOR(GameFrame.Tool.GetPercent(10, 255), GameFrame.Tool.GetPercent(0, 255), GameFrame.Tool.GetPercent(70, 255));

            // The glows lie on Scene_Layer; the stars' layer sorts above them.
            Glow_1 = new Image(Load_Texture2D("Game/Menus/Backdrop/Glow"));
            Glow_1.Add_to_Layer(Scene_Layer);
            // The second glow is turned half a turn, so it shines from the other side.
            Glow_2 = new Image(Load_Texture2D("Game/Menus/Backdrop/Glow"));
            Glow_2.Rtn_Cntr = new Microsoft.Xna.Framework.Vector3(.5f, .5f, 0);
            Glow_2.Rtn.Z = System.MathF.PI;
            Glow_2.Add_to_Layer(Scene_Layer);

            Stars_Layer = new GameFrame.Nodes.Layer();
            Stars_Layer.Pos.Z = 1;
            Scene_Layer.Add_Layer(Stars_Layer);
            Stars = new Star[20];
            for (int i = 0; i < Stars.Length; i++)
            {
                Image image = new Image(Load_Texture2D("Game/Menus/Backdrop/Star"));
                image.Pos_Cntr = image.Scl_Cntr = image.Rtn_Cntr = new Microsoft.Xna.Framework.Vector3(.5f, .5f, 0);
                image.Add_to_Layer(Stars_Layer);
                Stars[i] = new Star(this, image);
            }

            // The glows swell in turn: one brightens as the other dims.
            GlowBounce_1 = new GuidedPoint[] { new GuidedPoint(0.2f, 0, 100, 0), new GuidedPoint(0.8f, 50, 100, 0), new GuidedPoint(0.2f, 50, 0, 0) };
            GlowBounce_2 = new GuidedPoint[] { new GuidedPoint(0.8f, 0, 100, 0), new GuidedPoint(0.2f, 50, 100, 0), new GuidedPoint(0.8f, 50, 0, 0) };
            GlowBounce_Timer = new Timer(Time_Manager);
            // Reset makes the pulse loop every 4 s.
            GlowBounce_Timer.OnLimitReach = LimitAction.Reset;
            GlowBounce_Timer.Set_Limit(System.TimeSpan.FromSeconds(4));
            GlowBounce_Timer.Play();

            BGColor_Timer = new Timer(Time_Manager);
            // Reversing keeps the sky moving back and forth between its two colours, 6 s each way.
            BGColor_Timer.OnLimitReach = LimitAction.Reverse;
            BGColor_Timer.Set_Limit(System.TimeSpan.FromSeconds(6));
            BGColor_Timer.Play();
        }

        public override void Update()
        {
            if (IsActive)
            {
                base.Update();

                foreach (Star star in Stars)
                {
                    star.Animation(RandomGenerator);
                }

                // Fraction of the 4 s loop that has passed; both paths are read at this same
                // point.
                float glow = GameFrame.Tool.GetPercent(GameFrame.Tool.GetMilliseconds(GlowBounce_Timer.Get_Time()), GameFrame.Tool.GetMilliseconds(GlowBounce_Timer.Get_Limit()));
                Glow_1.Opacity = GameFrame.Tool.Path(glow, GlowBounce_1);
                Glow_2.Opacity = GameFrame.Tool.Path(glow, GlowBounce_2);

                // Green is never tweened and keeps the 0 set in Load; red moves between 10 and 50
                // and blue between 70 and 110, out of 255.
                Screen.BG_Color.r = GameFrame.Tool.TweenValues(GameFrame.Tool.GetPercent(10, 255), GameFrame.Tool.GetPercent(50, 255), GameFrame.Tool.GetMilliseconds(BGColor_Timer.Get_Time()), GameFrame.Tool.GetMilliseconds(BGColor_Timer.Get_Limit()));
                Screen.BG_Color.b = GameFrame.Tool.TweenValues(GameFrame.Tool.GetPercent(70, 255), GameFrame.Tool.GetPercent(110, 255), GameFrame.Tool.GetMilliseconds(BGColor_Timer.Get_Time()), GameFrame.Tool.GetMilliseconds(BGColor_Timer.Get_Limit()));
            }
        }
    }

    public class Star
    {
        public Image Img;

        /// <summary>
        /// Peak brightness for the current cycle, from 0.5 up to just under 1.0; it starts at 1
        /// before the first call.
        /// </summary>
        private float Opacity = 1;

        /// <summary>
        /// Where the current drift ends; while both are 0, Animation treats the call as the star's
        /// first.
        /// </summary>
        private float End_X;
        private float End_Y;
        private float Rotation;

        private Timer Movement_Timer;
        private Timer Opacity_Timer;

        /// <summary>
        /// Rises from 0 to 1 and falls back to 0 over the opacity timer's second; Opacity scales
        /// the result.
        /// </summary>
        private GuidedPoint[] Opacity_Path = { new GuidedPoint(0.0f, 0.0f, 10, 0), new GuidedPoint(1.0f, 50, 0, 0), new GuidedPoint(0.0f, 50, 10, 0) };

        // Constructor
        public Star(GameFrame.Scene scene, Image image)
        {
            Img = image;

            // Unlike Sparkle, both timers are played here, so each star is already running before
            // its first Animation call.
            Movement_Timer = new Timer(scene.Time_Manager);
            Movement_Timer.OnLimitReach = LimitAction.Reset;
            Movement_Timer.Set_Limit(System.TimeSpan.FromSeconds(2));
            Movement_Timer.Play();

            Opacity_Timer = new Timer(scene.Time_Manager);
            Opacity_Timer.OnLimitReach = LimitAction.Stop;
            Opacity_Timer.Set_Limit(System.TimeSpan.FromSeconds(1));
            Opacity_Timer.Play();
        }

        public void Animation(System.Random random)
        {
            // On the first call End_X and End_Y are still 0, and the star starts part-way through
            // a cycle so the stars twinkle out of step.
            bool first = End_X == 0 && End_Y == 0;
            if (first)
            {
                // A random offset of 0–1999 ms into the 2 s cycle.
                Movement_Timer.Set_Time(System.TimeSpan.FromMilliseconds(random.Next(0, 2000)));
            }
            // A new cycle: the movement timer has wrapped back below the stopped opacity timer.
            if (first || Movement_Timer.Get_Time() < Opacity_Timer.Get_Time())
            {
                End_X = random.Next(0, 1280);
                End_Y = random.Next(0, 720);
                Rotation = (float)random.NextDouble() * 2f * System.MathF.PI;
                Opacity = 0.5f + (float)random.NextDouble() * 0.5f;
                Opacity_Timer.Play();
                // Opacity_Timer restarts from the movement time so both timers measure the same
                // cycle, and the next wrap again drops movement below it.
                Opacity_Timer.Set_Time(Movement_Timer.Get_Time());
            }

            // Drifts 40 px along its Rotation to End_X/End_Y over the movement cycle, twinkling in
            // and out over the opacity timer's first second.
            float left = 1f - Tool.GetPercent(Tool.GetMilliseconds(Movement_Timer.Get_Time()), Tool.GetMilliseconds(Movement_Timer.Get_Limit()));
            // left runs from 1 to 0 over the cycle; for example, at 1 s of 2 s it is 0.5, so the
            // star sits 20 px back from its end point along its angle.
            Img.Pos.X = End_X - System.MathF.Cos(Rotation) * 40f * left;
            Img.Pos.Y = End_Y - System.MathF.Sin(Rotation) * 40f * left;
            Img.Rtn.Z = Rotation;
            Img.Opacity = Opacity * Tool.Path(Tool.GetPercent(Tool.GetMilliseconds(Opacity_Timer.Get_Time()), Tool.GetMilliseconds(Opacity_Timer.Get_Limit())), Opacity_Path);
        }
    }
}
