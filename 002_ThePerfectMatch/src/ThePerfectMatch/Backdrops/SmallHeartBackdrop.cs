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
    }
}
