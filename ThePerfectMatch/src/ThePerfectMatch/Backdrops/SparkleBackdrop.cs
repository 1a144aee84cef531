/*
 * Runs an animated backdrop in which a background colour and a tinted gradient overlay swing
 * between two purples while twenty sparkles pop up at random spots on a layer above them. Load
 * builds the images and the timers on the scene's Time_Manager. Update works only while the scene
 * is active: it advances each Sparkle and then recomputes both colours from BGColor_Timer. Each
 * Sparkle compares its own two timers to spot when its 2 s scale cycle wraps, and then draws a new
 * size, turn and position from the scene's shared RandomGenerator.
 */
using GameFrame.Nodes.Elements;
using System;

namespace ThePerfectMatch.Backdrops
{
    internal class SparkleBackdrop : Scenes.Backdrop
    {
        /// <summary>
        /// One entry per sparkle image, filled in Load and advanced in array order by Update.
        /// </summary>
        private Sparkle[] Sparkles;

        private GameFrame.Nodes.Layer Sparkle_Layer;

        private GameFrame.Nodes.Elements.Image Gradient_Overlay;

        /// <summary>
        /// Drives every colour tween in Update; because it reverses at its 5 s limit, the colours
        /// drift back and forth instead of jumping.
        /// </summary>
        private GameFrame.Timer BGColor_Timer;

        // Constructor
        public SparkleBackdrop(GameFrame.SceneManager scene_manager, string name) : base(scene_manager, name)
        {
        }

        public override void Load()
        {
            base.Load();

            // The start colours of Update's tweens; BGColor_Timer reverses, so they swing back.
            Screen.BG_Color = new GameFrame.COLOR(GameFrame.Tool.GetPercent(108, 255), GameFrame.Tool.GetPercent(10, 255), GameFrame.Tool.GetPercent(120, 255));
            // The overlay's tint starts at the colour the background tweens towards, and Update
            // crosses the two over.
            Gradient_Overlay = new Image(Load_Texture2D("Game/Menus/Backdrop/Gradient_2"));
            Gradient_Overlay.Color = new GameFrame.COLOR(GameFrame.Tool.GetPercent(59, 255), GameFrame.Tool.GetPercent(0, 255), GameFrame.Tool.GetPercent(156, 255));
            Gradient_Overlay.Add_to_Layer(Scene_Layer);

            // The sparkles' layer sorts above the overlay.
            Sparkle_Layer = new GameFrame.Nodes.Layer();
            Sparkle_Layer.Pos.Z = 1;
            Scene_Layer.Add_Layer(Sparkle_Layer);
            // Each sparkle loads its own Image of the same texture, centred at 0.5 for position,
            // scale and rotation so it grows and spins about its middle.
            Sparkles = new Sparkle[20];
            for (int i = 0; i < Sparkles.Length; i++)
            {
                Image image = new Image(Load_Texture2D("Game/Menus/Backdrop/Sparkle"));
                image.Pos_Cntr = image.Scl_Cntr = image.Rtn_Cntr = new Microsoft.Xna.Framework.Vector3(.5f, .5f, 0);
                image.Add_to_Layer(Sparkle_Layer);
                // Sparkle takes the scene only for its Time_Manager, so its timers run on this
                // scene's time.
                Sparkles[i] = new Sparkle(this, image);
            }

            BGColor_Timer = new GameFrame.Timer(Time_Manager);
            BGColor_Timer.OnLimitReach = GameFrame.LimitAction.Reverse;
            BGColor_Timer.Set_Limit(TimeSpan.FromSeconds(5));
            BGColor_Timer.Play();
        }

        public override void Update()
        {
            // While the scene is inactive nothing moves, base.Update included.
            if (IsActive == true)
            {
                base.Update();

                foreach (Sparkle sparkle in Sparkles)
                {
                    // All sparkles draw from one RandomGenerator, so the order of these calls
                    // decides which values each sparkle gets.
                    sparkle.Animation(RandomGenerator);
                }

                // Each channel is a 0–1 fraction of 255; for example, red runs from 108/255 ≈ 0.42
                // towards 59/255 ≈ 0.23 as the timer moves from 0 to 5 s.
                Screen.BG_Color.r = GameFrame.Tool.TweenValues(GameFrame.Tool.GetPercent(108, 255), GameFrame.Tool.GetPercent(59, 255), GameFrame.Tool.GetMilliseconds(BGColor_Timer.Get_Time()), GameFrame.Tool.GetMilliseconds(BGColor_Timer.Get_Limit()));
                Screen.BG_Color.g = GameFrame.Tool.TweenValues(GameFrame.Tool.GetPercent(10, 255), GameFrame.Tool.GetPercent(0, 255), GameFrame.Tool.GetMilliseconds(BGColor_Timer.Get_Time()), GameFrame.Tool.GetMilliseconds(BGColor_Timer.Get_Limit()));
                Screen.BG_Color.b = GameFrame.Tool.TweenValues(GameFrame.Tool.GetPercent(120, 255), GameFrame.Tool.GetPercent(156, 255), GameFrame.Tool.GetMilliseconds(BGColor_Timer.Get_Time()), GameFrame.Tool.GetMilliseconds(BGColor_Timer.Get_Limit()));

                // The overlay uses the same pairs of values in the other direction, so at the
                // timer's limit the two colours have traded places.
                Gradient_Overlay.Color.r = GameFrame.Tool.TweenValues(GameFrame.Tool.GetPercent(59, 255), GameFrame.Tool.GetPercent(108, 255), GameFrame.Tool.GetMilliseconds(BGColor_Timer.Get_Time()), GameFrame.Tool.GetMilliseconds(BGColor_Timer.Get_Limit()));
                Gradient_Overlay.Color.g = GameFrame.Tool.TweenValues(GameFrame.Tool.GetPercent(0, 255), GameFrame.Tool.GetPercent(10, 255), GameFrame.Tool.GetMilliseconds(BGColor_Timer.Get_Time()), GameFrame.Tool.GetMilliseconds(BGColor_Timer.Get_Limit()));
                Gradient_Overlay.Color.b = GameFrame.Tool.TweenValues(GameFrame.Tool.GetPercent(156, 255), GameFrame.Tool.GetPercent(120, 255), GameFrame.Tool.GetMilliseconds(BGColor_Timer.Get_Time()), GameFrame.Tool.GetMilliseconds(BGColor_Timer.Get_Limit()));
            }
        }
    }

    public class Sparkle
    {
        public Image Img;

        /// <summary>
        /// Peak scale for the current cycle, from 0.5 up to just under 1.5.
        /// </summary>
        private float Scale;
        
        /// <summary>
        /// Angle turned over one cycle, between -π and π.
        /// </summary>
        private float Rotation;

        /// <summary>
        /// Scale_Timer resets at 2 s, while Opacity_Timer stops and stays at 1 s; that difference
        /// is what lets Animation detect the wrap.
        /// </summary>
        private GameFrame.Timer Scale_Timer;
        private GameFrame.Timer Opacity_Timer;

        // Constructor
        public Sparkle(GameFrame.Scene scene, Image image)
        {
            Img = image;

            Scale_Timer = new GameFrame.Timer(scene.Time_Manager);
            Scale_Timer.OnLimitReach = GameFrame.LimitAction.Reset;
            Scale_Timer.Set_Limit(TimeSpan.FromSeconds(2));

            Opacity_Timer = new GameFrame.Timer(scene.Time_Manager);
            Opacity_Timer.OnLimitReach = GameFrame.LimitAction.Stop;
            Opacity_Timer.Set_Limit(TimeSpan.FromSeconds(1));
        }

        public void Animation(Random random)
        {
            // A new sparkle when the timers have not started yet (on that first call it starts
            // part-way through, so the sparkles are out of step) or when the scale cycle has
            // wrapped back below the opacity timer, which stops at its limit.
            if (!Scale_Timer.IsActive || Scale_Timer.Get_Time() < Opacity_Timer.Get_Time())
            {
                // Only the very first start is random (0–1999 ms); every later cycle restarts from
                // zero.
                TimeSpan start = Scale_Timer.IsActive ? TimeSpan.Zero : TimeSpan.FromMilliseconds(random.Next(0, 2000));
                Scale = 0.5f + (float)random.NextDouble();
                Rotation = (float)(random.NextDouble() - 0.5) * 2f * MathF.PI;
                Img.Pos.X = random.Next(0, 1280);
                Img.Pos.Y = random.Next(0, 720);
                // Both timers are set to the same start, so the fade-in and the scale cycle begin
                // together.
                Scale_Timer.Play();
                Scale_Timer.Set_Time(start);
                Opacity_Timer.Play();
                Opacity_Timer.Set_Time(start);
            }

            // Over each 2 s cycle the sparkle grows to Scale and shrinks back to nothing while
            // turning by Rotation; it fades in over the first second and then stays lit.
            float cycle = GameFrame.Tool.GetPercent(GameFrame.Tool.GetMilliseconds(Scale_Timer.Get_Time()), GameFrame.Tool.GetMilliseconds(Scale_Timer.Get_Limit()));
            // sin(cycle·π) is 0 at both ends of the cycle and peaks halfway: at 1 s of 2 s, cycle
            // is 0.5 and the scale reaches the full Scale.
            Img.Scl.X = Img.Scl.Y = Scale * MathF.Sin(cycle * MathF.PI);
            Img.Rtn.Z = Rotation * cycle;
            Img.Opacity = GameFrame.Tool.TweenValues(0f, 1f, GameFrame.Tool.GetMilliseconds(Opacity_Timer.Get_Time()), GameFrame.Tool.GetMilliseconds(Opacity_Timer.Get_Limit()));
        }
    }
}
