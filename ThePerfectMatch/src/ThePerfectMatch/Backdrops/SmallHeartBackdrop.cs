/*
 * Builds and animates a menu backdrop. Load creates two glow images, twenty heart images on a
 * sub-layer, and two timers; Update then drives them on every frame while the backdrop is active.
 * Each heart keeps its own timers, and the backdrop only calls its Animation. The glow opacities
 * follow two paths read from one 4 s timer, and the background color tweens on a 6 s timer. Load
 * must run before Update, because Update reads every field that Load creates.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using GameFrame;
using GameFrame.Nodes;
using GameFrame.Nodes.Elements;
using ThePerfectMatch.Scenes;

namespace ThePerfectMatch.Backdrops
{
    /// <summary>
    /// Backdrop of small hearts on their own layer, two bouncing glow images and a timed background
    /// color.
    /// </summary>
    class SmallHeartBackdrop : Backdrop
    {
        // Hearts
        private SmallHeart[] Hearts;
        private Layer Hearts_Layer;

        // Backdrop
        private Image
            Glow_1,
            Glow_2;
        private Timer GlowBounce_Timer;
        private GuidedPoint[] GlowBounce_1,
            GlowBounce_2;
        // BG Color
        private Timer BGColor_Timer;


        public SmallHeartBackdrop(SceneManager scene_manager, 
            String name) 
            : base(scene_manager, name)
        {
        }

        public override void Load()
        {
            base.Load();

            // Red to pink and back (BGColor_Timer reverses).
            Screen.BG_Color = new COLOR(Tool.GetPercent(200, 255), 0, Tool.GetPercent(60, 255));

            // The glows lie on Scene_Layer; the hearts' layer sorts above them. The second glow is
            // turned half a turn, so it shines from the other side.
            Glow_1 = new Image(Load_Texture2D("Game/Menus/Backdrop/Glow"));
            Glow_1.Add_to_Layer(Scene_Layer);
            Glow_2 = new Image(Load_Texture2D("Game/Menus/Backdrop/Glow"));
            Glow_2.Rtn_Cntr = new Vector3(.5f, .5f, 0);
            Glow_2.Rtn.Z = MathHelper.Pi;
            Glow_2.Add_to_Layer(Scene_Layer);

            Hearts_Layer = new Layer();
            Hearts_Layer.Pos.Z = 1;
            Scene_Layer.Add_Layer(Hearts_Layer);
            Hearts = new SmallHeart[20];
            for (int i = 0; i < Hearts.Length; i++)
            {
                Image image = new Image(Load_Texture2D("Game/Menus/Backdrop/SmallHeart"));
                // Centering position, scale and rotation puts the Pos written by
                // SmallHeart.Animation at the heart's middle, and the heart turns about that
                // point.
                image.Pos_Cntr = image.Scl_Cntr = image.Rtn_Cntr = new Vector3(.5f, .5f, 0);
                image.Add_to_Layer(Hearts_Layer);
                // The heart builds its timers on this scene's Time_Manager.
                Hearts[i] = new SmallHeart(this, image);
            }

            // The glows swell in turn: one brightens as the other dims.
            GlowBounce_1 = new GuidedPoint[] { new GuidedPoint(0.2f, 0, 100, 0), new GuidedPoint(0.8f, 50, 100, 0), new GuidedPoint(0.2f, 50, 0, 0) };
            GlowBounce_2 = new GuidedPoint[] { new GuidedPoint(0.8f, 0, 100, 0), new GuidedPoint(0.2f, 50, 100, 0), new GuidedPoint(0.8f, 50, 0, 0) };
            GlowBounce_Timer = new Timer(Time_Manager);
            // On Reset the timer returns to 0. Each path begins and ends on the same opacity (0.2
            // or 0.8), so every 4 s cycle joins the next without a jump.
            GlowBounce_Timer.OnLimitReach = LimitAction.Reset;
            GlowBounce_Timer.Set_Limit(TimeSpan.FromSeconds(4));
            GlowBounce_Timer.Play();

            BGColor_Timer = new Timer(Time_Manager);
            // Reverse runs the color forward over 6 s and then back, so one full red-pink-red
            // swing takes 12 s.
            BGColor_Timer.OnLimitReach = LimitAction.Reverse;
            BGColor_Timer.Set_Limit(TimeSpan.FromSeconds(6));
            BGColor_Timer.Play();
        }

        public override void Update()
        {
            // While inactive nothing here is written, so the hearts, glows and color hold their
            // last values.
            if (IsActive)
            {
                base.Update();

                foreach (SmallHeart heart in Hearts)
                {
                    // All hearts draw from one RandomGenerator, so the order of these calls
                    // decides which numbers each heart receives.
                    heart.Animation(RandomGenerator);
                }

                // glow is the fraction of the cycle that has passed; for example, 1000 ms of 4000
                // gives 0.25.
                float glow = Tool.GetPercent(Tool.GetMilliseconds(GlowBounce_Timer.Get_Time()), Tool.GetMilliseconds(GlowBounce_Timer.Get_Limit()));
                Glow_1.Opacity = Tool.Path(glow, GlowBounce_1);
                Glow_2.Opacity = Tool.Path(glow, GlowBounce_2);

                // Red runs from 200/255 to 1, green from 0 to 90/255 and blue from 60/255 to
                // 150/255. At time 0 this equals the color that Load sets.
                Screen.BG_Color.r = Tool.TweenValues(Tool.GetPercent(200, 255), Tool.GetPercent(255, 255), Tool.GetMilliseconds(BGColor_Timer.Get_Time()), Tool.GetMilliseconds(BGColor_Timer.Get_Limit()));
                Screen.BG_Color.g = Tool.TweenValues(0, Tool.GetPercent(90, 255), Tool.GetMilliseconds(BGColor_Timer.Get_Time()), Tool.GetMilliseconds(BGColor_Timer.Get_Limit()));
                Screen.BG_Color.b = Tool.TweenValues(Tool.GetPercent(60, 255), Tool.GetPercent(150, 255), Tool.GetMilliseconds(BGColor_Timer.Get_Time()), Tool.GetMilliseconds(BGColor_Timer.Get_Limit()));
            }
        }
    }
}
