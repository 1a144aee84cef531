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

        internal void Animation(Random random)
        {
            // On the first call End_X and End_Y are still 0, and the heart starts part-way through
            // its move so the hearts are out of step. Once its one move has stopped, the heart
            // starts a new one elsewhere (it is unseen then: the fade is back at 0).
            bool first = End_X == 0 && End_Y == 0;
            if (first || !Movement_Timer.IsActive)
            {
                double start = first ? random.Next(0, 2000) : 0;
                Start_X = random.Next(0, 1280);
                Start_Y = random.Next(0, 720);
                End_X = Start_X + random.Next(-30, 31);
                End_Y = Start_Y - random.Next(40, 100);
                Rotation = (float)(random.NextDouble() - 0.5) * 0.6f;
                Opacity = 0.5f + (float)random.NextDouble() * 0.5f;
                Movement_Timer.Play();
                Movement_Timer.Set_Time(TimeSpan.FromMilliseconds(start));
                Opacity_Timer.Play();
                Opacity_Timer.Set_Time(TimeSpan.FromMilliseconds(start % 1000));
            }

            // Rises from Start to End over the move, fading in and out each opacity cycle.
            Img.Pos.X = Tool.TweenValues(Start_X, End_X, Tool.GetMilliseconds(Movement_Timer.Get_Time()), Tool.GetMilliseconds(Movement_Timer.Get_Limit()));
            Img.Pos.Y = Tool.TweenValues(Start_Y, End_Y, Tool.GetMilliseconds(Movement_Timer.Get_Time()), Tool.GetMilliseconds(Movement_Timer.Get_Limit()));
            Img.Rtn.Z = Rotation;
            Img.Opacity = Opacity * Tool.Path(Tool.GetPercent(Tool.GetMilliseconds(Opacity_Timer.Get_Time()), Tool.GetMilliseconds(Opacity_Timer.Get_Limit())), Opacity_Path);
        }
    }
}
