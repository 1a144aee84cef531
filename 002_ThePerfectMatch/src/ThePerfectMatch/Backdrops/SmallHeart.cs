using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using GameFrame;
using GameFrame.Nodes;
using GameFrame.Nodes.Elements;

namespace ThePerfectMatch.Backdrops
{
    class SmallHeart
    {
        // Essential Properties
        public Image Img;

        // Optional Properties
        private float
            Start_X,
            End_X,
            Start_Y,
            End_Y,
            Rotation,
            Opacity = 1;

        private Timer
            Movement_Timer,
            Opacity_Timer;

        /// <summary>
        /// Opacity path goes 0, 1, 0, so each heart fades in and back out over one Opacity_Timer
        /// cycle.
        /// </summary>
        private GuidedPoint[]
            Opacity_Path = new GuidedPoint[3] { new GuidedPoint(0, 0, 10, 0), 
                                                new GuidedPoint(1, 50, 0, 0), 
                                                new GuidedPoint(0, 50, 10, 0) };
 

        public SmallHeart(Scene scene, Image image)
        {
            Img = image;

            Movement_Timer = new Timer(scene.Time_Manager);
            // Movement timer stops at 2 s and stays there, so a heart's move plays once.
            Movement_Timer.OnLimitReach = LimitAction.None;
            Movement_Timer.Set_Limit(TimeSpan.FromSeconds(2));
            Movement_Timer.Play();
            Opacity_Timer = new Timer(scene.Time_Manager);
            // Opacity timer rewinds at 1 s, so the fade in and out repeats every second for as
            // long as the heart exists.
            Opacity_Timer.OnLimitReach = LimitAction.Rewind;
            Opacity_Timer.Set_Limit(TimeSpan.FromSeconds(1));
            Opacity_Timer.Play();
        }
    }
}
