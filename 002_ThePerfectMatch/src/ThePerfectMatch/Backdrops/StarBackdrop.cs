using GameFrame;
using GameFrame.Nodes.Elements;

namespace ThePerfectMatch.Backdrops
{
    internal class StarBackdrop : Scenes.Backdrop
    {
        private Star[] Stars;

        private GameFrame.Nodes.Layer Stars_Layer;

        private GameFrame.Nodes.Elements.Image Glow_1;

        private GameFrame.Nodes.Elements.Image Glow_2;

        private Timer GlowBounce_Timer;

        /// <summary>
        /// Two point paths, one for each glow image, driven by GlowBounce_Timer.
        /// </summary>
        private GuidedPoint[] GlowBounce_1;
        private GuidedPoint[] GlowBounce_2;

        private Timer BGColor_Timer;

        // Constructor
        public StarBackdrop(GameFrame.SceneManager scene_manager, string name) : base(scene_manager, name)
        {
        }
    }

    public class Star
    {
        public Image Img;

        private float Opacity = 1;

        private float End_X;
        private float End_Y;
        private float Rotation;

        private Timer Movement_Timer;
        private Timer Opacity_Timer;

        /// <summary>
        /// Fades in from 0 to full opacity, then back to 0, for a fade-in and fade-out each cycle.
        /// </summary>
        private GuidedPoint[] Opacity_Path = { new GuidedPoint(0.0f, 0.0f, 10, 0), new GuidedPoint(1.0f, 50, 0, 0), new GuidedPoint(0.0f, 50, 10, 0) };

        // Constructor
        public Star(GameFrame.Scene scene, Image image)
        {
            Img = image;

            Movement_Timer = new Timer(scene.Time_Manager);
            // Reset makes the movement timer loop every two seconds, so the star keeps drifting.
            Movement_Timer.OnLimitReach = LimitAction.Reset;
            Movement_Timer.Set_Limit(System.TimeSpan.FromSeconds(2));
            Movement_Timer.Play();

            Opacity_Timer = new Timer(scene.Time_Manager);
            // Stop holds the opacity timer at its one-second limit instead of repeating.
            Opacity_Timer.OnLimitReach = LimitAction.Stop;
            Opacity_Timer.Set_Limit(System.TimeSpan.FromSeconds(1));
            Opacity_Timer.Play();
        }
    }
}
