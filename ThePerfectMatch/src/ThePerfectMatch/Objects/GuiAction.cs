/*
 * Wraps a frame of images in animations a menu can trigger: a scaling pop in and pop out, X and Y
 * slides that overshoot and settle, and a pulse. Each animation has its own Timer on the scene's
 * Time_Manager. The caller sets the Start, Finish and Bounce fields, plays the timer and calls the
 * matching method every frame, which turns time over limit into a fraction and feeds it to a
 * keyframe path through Tool.Path. State fields and flags let callers poll when an effect has
 * finished, and a swish sound marks the first frame of a pop or a move.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using GameFrame;
using GameFrame.Nodes;
using GameFrame.Nodes.Elements;


namespace ThePerfectMatch.Objects
{
    public class GuiAction
    {
        public enum PopState { PoppingIn, PoppedIn, PoppingOut, PoppedOut }
        public enum MoveState { Moved, Moving }
        /// <summary>
        /// Starts as PoppedOut, so Pop_In holds the element at PopIn_Start scale until its timer
        /// plays.
        /// </summary>
        public PopState Pop_State = PopState.PoppedOut;
        public PopState Previous_PopState = PopState.PoppedOut;
        /// <summary>
        /// Shared by Move_X and Move_Y; it is Moving while either timer is active.
        /// </summary>
        public MoveState Move_State;
        public MoveState Previous_MoveState;

        public Frame General_Frame;
        public Frame Pop_Frame;
        public Frame Pulse_Frame;
        public Frame Move_Frame;
        public Frame Img;

        /// <summary>
        /// Scale before popping in; 0 unless the caller sets it.
        /// </summary>
        public float PopIn_Start;
        public float PopIn_Finish = 1f;
        public float PopIn_Bounce = .2f;
        public float PopOut_Start = 1f;
        public float PopOut_Finish;
        public float PopOut_Bounce = .2f;
        /// <summary>
        /// Offsets written to Move_Frame; the element settles at Finish once the timer is at its
        /// limit.
        /// </summary>
        public float MoveX_Start;
        public float MoveX_Finish;
        public float MoveX_Bounce = .15f;
        public float MoveY_Start;
        public float MoveY_Finish;
        public float MoveY_Bounce = .15f;
        /// <summary>
        /// Bounce scales Pulse_Frame from Bounce_Origin minus Bounce_Bounce back up to
        /// Bounce_Origin.
        /// </summary>
        public float Bounce_Origin = 1f;
        public float Bounce_Bounce = .15f;

        public Timer PopIn_Timer;
        /// <summary>
        /// Set by Pop_In and Pop_Out at their timers' limits; each method clears the other's flag.
        /// </summary>
        public bool PoppedIn = false;
        public Timer PopOut_Timer;
        public bool PoppedOut = false;
        public Timer MoveX_Timer;
        public Timer MoveY_Timer;
        public Timer Bounce_Timer;
        public bool Bounced = false;
        
        /// <summary>
        /// Chooses the path for both moves: true overshoots the finish, false pulls back first. Set
        /// it with Set_MoveIn or Set_MoveOut before playing the timer.
        /// </summary>
        public bool MoveIn = true;

        private SoundEffect Swish1_Sound;
        private SoundEffectInstance Swish1;
        private SoundEffect Swish2_Sound;
        private SoundEffectInstance Swish2;

        private OptionsData Settings;

        /// <summary>
        /// The overloads that take a layer add General_Frame to it at once; the others leave that
        /// to Add_to_Layer.
        /// </summary>
        public GuiAction(OptionsData settings, Scene scene, Layer parent_layer, Frame images)
        {
            General_Frame = new Frame();
            Add_to_Layer(parent_layer);
            Img = images;
            Init(settings, scene);
        }
        public GuiAction(OptionsData settings, Scene scene, Frame images)
        {
            General_Frame = new Frame();
            Img = images;
            Init(settings, scene);
        }

        /// <summary>
        /// The string overloads load the texture at that path and wrap it as the only image in a
        /// new frame.
        /// </summary>
        public GuiAction(OptionsData settings, Scene scene, Layer parent_layer, string graphic)
        {
            General_Frame = new Frame();
            Add_to_Layer(parent_layer);
            Img = new Frame();
            Img.Add_Image( new Image(scene.Load_Texture2D(graphic)));
            Init(settings, scene);
        }
        public GuiAction(OptionsData settings, Scene scene, string graphic)
        {
            General_Frame = new Frame();
            Img = new Frame();
            Img.Add_Image(new Image(scene.Load_Texture2D(graphic)));
            Init(settings, scene);
        }

        /// <summary>
        /// Img is added to each of the four frames, and each effect writes only its own frame
        /// (Move_Frame position, Pop_Frame scale, Pulse_Frame scale), so no effect overwrites
        /// another's value.
        /// </summary>
        private void Init(OptionsData settings, Scene scene)
        {
            Move_Frame = new Frame();
            Move_Frame.Add_Frame(Img);
            Pop_Frame = new Frame();
            Pop_Frame.Add_Frame(Img);
            Pulse_Frame = new Frame();
            Pulse_Frame.Add_Frame(Img);
            General_Frame.Add_Frame(Img);
            PopIn_Timer = new Timer(scene.Time_Manager);
            PopOut_Timer = new Timer(scene.Time_Manager);
            MoveX_Timer = new Timer(scene.Time_Manager);
            MoveY_Timer = new Timer(scene.Time_Manager);
            Bounce_Timer = new Timer(scene.Time_Manager);
            // Each effect holds its end pose: callers wait for a timer to sit at its limit.
            foreach (Timer timer in new Timer[] { PopIn_Timer, PopOut_Timer, MoveX_Timer, MoveY_Timer, Bounce_Timer })
            {
                timer.OnLimitReach = LimitAction.Hold;
            }

            // Each sound is started at level 0 and stopped at once, leaving an instance that
            // Play_Swish replays at the effect level.
            Swish1_Sound = scene.Load_Sound("Game/Audio/Effects/Swish_1");
            Swish1 = Swish1_Sound.Play(0);
            Swish1.Stop();
            Swish2_Sound = scene.Load_Sound("Game/Audio/Effects/Swish_2");
            Swish2 = Swish2_Sound.Play(0);
            Swish2.Stop();

            Settings = settings;
        }

        /// <summary>
        /// Ignores a null layer and adds General_Frame only if the layer lacks it, so a second
        /// call, or a call after a layer constructor, adds no duplicate.
        /// </summary>
        public void Add_to_Layer(Layer layer)
        {
            if (layer != null)
            {
                if (layer.Frames.Contains(General_Frame) == false)
                {
                    layer.Frames.Add(General_Frame);
                }
            }
        }

        /// <summary>
        /// A null layer is ignored.
        /// </summary>
        public void Remove_from_Layer(Layer layer)
        {
            if (layer != null)
            {
                layer.Frames.Remove(General_Frame);
            }
        }

        public void Set_MoveIn()
        {
            MoveIn = true;
        }
        public void Set_MoveOut()
        {
            MoveIn = false;
        }

        /// <summary>
        /// Call every frame. Before its timer is played the panel is hidden at PopIn_Start; while
        /// it plays the panel surges to PopIn_Finish, and it is PoppedIn at the timer's limit.
        /// </summary>
        public void Pop_In()
        {
            // done stays true while the held timer sits at its limit. Together with PoppingIn, it
            // lets a frame at the limit still set the end scale and mark PoppedIn, even if the
            // timer no longer reports itself active.
            bool done = PopIn_Timer.Get_Time() == PopIn_Timer.Get_Limit();
            if (PopIn_Timer.IsActive || (done && Pop_State == PopState.PoppingIn))
            {
                // The swish plays on the first frame of the pop, while the state is not yet
                // PoppingIn.
                if (Pop_State != PopState.PoppingIn)
                {
                    Play_Swish(Swish1);
                }
                Set_Scale(Pop_Frame, Pop_Surge(Progress(PopIn_Timer), PopIn_Start, PopIn_Finish, PopIn_Bounce));
                Pop_State = done ? PopState.PoppedIn : PopState.PoppingIn;
                PoppedIn = done;
                PoppedOut = false;
            }
            else if (Pop_State == PopState.PoppedOut && PopIn_Timer.Get_Time() == TimeSpan.Zero)
            {
                // While popped out with the in-timer at zero, the element is kept at PopIn_Start
                // scale.
                Set_Scale(Pop_Frame, PopIn_Start);
            }
        }

        /// <summary>
        /// Call every frame. Nothing changes until its timer is played; then the panel swings
        /// away and shrinks to PopOut_Finish, and it is PoppedOut at the timer's limit.
        /// </summary>
        public void Pop_Out()
        {
            bool done = PopOut_Timer.Get_Time() == PopOut_Timer.Get_Limit();
            if (PopOut_Timer.IsActive || (done && Pop_State == PopState.PoppingOut))
            {
                if (Pop_State != PopState.PoppingOut)
                {
                    Play_Swish(Swish2);
                }
                // With start 1, finish 0, bounce .2 and a diff of 1, Jerk's keys are 1, 1.2, -0.1
                // and 0: a swell, then a dip past nothing, then rest.
                Set_Scale(Pop_Frame, Jerk(Progress(PopOut_Timer), PopOut_Start, PopOut_Finish, PopOut_Bounce));
                Pop_State = done ? PopState.PoppedOut : PopState.PoppingOut;
                PoppedOut = done;
                PoppedIn = false;
            }
        }

        /// <summary>
        /// Call every frame: Move_Frame sits at MoveX_Start until the timer plays and at
        /// MoveX_Finish once it is done. Coming in it flies past the finish, going out it first
        /// pulls back.
        /// </summary>
        public void Move_X()
        {
            Move_Frame.Pos.X = Move(MoveX_Timer, MoveX_Start, MoveX_Finish, MoveX_Bounce);
        }

        public void Move_Y()
        {
            Move_Frame.Pos.Y = Move(MoveY_Timer, MoveY_Start, MoveY_Finish, MoveY_Bounce);
        }

        /// <summary>
        /// Call every frame: once its timer plays, Pulse_Frame dips below Bounce_Origin by
        /// Bounce_Bounce and springs back past it, settling where it started. Bounced is true
        /// once the timer is at its limit.
        /// </summary>
        public void Bounce()
        {
            Bounced = Bounce_Timer.Get_Time() == Bounce_Timer.Get_Limit();
            if (Bounce_Timer.IsActive || Bounced)
            {
                // This is Pop_Surge with a bounce of 1, so it rings by the full range: with an
                // origin of 1, a bounce of .15 and a diff of .15, the keys run .85, 1, 1.15, 1,
                // .925, 1, 1.015, 1.
                Set_Scale(Pulse_Frame, Pop_Surge(Progress(Bounce_Timer), Bounce_Origin - Bounce_Bounce, Bounce_Origin, 1));
            }
        }

        private float Move(Timer timer, float start, float finish, float bounce)
        {
            // A timer that is running while Move_State still says Moved marks the first frame of a
            // move, so the swish plays once per move.
            if (timer.IsActive && Move_State == MoveState.Moved)
            {
                Play_Swish(MoveIn ? Swish1 : Swish2);
            }
            // Move_State reads both timers, so when X and Y start together only the first call to
            // run plays a sound.
            Move_State = MoveX_Timer.IsActive || MoveY_Timer.IsActive ? MoveState.Moving : MoveState.Moved;

            // For the answer panel going out (start 0, finish 1000, bounce .15, diff 1000), Jerk
            // gives keys 0, -150, 1075 and 1000.
            if (MoveIn)
            {
                return Move_Surge(Progress(timer), start, finish, bounce);
            }
            return Jerk(Progress(timer), start, finish, bounce);
        }

        /// <summary>
        /// The fraction of the limit that has elapsed: 0.2 s into a 0.4 s limit gives 0.5, and a
        /// timer held at its limit gives 1.
        /// </summary>
        private float Progress(Timer timer)
        {
            return Tool.GetMilliseconds(timer.Get_Time()) / Tool.GetMilliseconds(timer.Get_Limit());
        }

        /// <summary>
        /// Sets X and Y only; Z keeps its value.
        /// </summary>
        private void Set_Scale(Frame frame, float scale)
        {
            frame.Scl.X = scale;
            frame.Scl.Y = scale;
        }

        private void Play_Swish(SoundEffectInstance swish)
        {
            // The effect level is read at play time, so a change in the options applies to the
            // next swish.
            swish.Volume = Settings.EffectLevel;
            swish.Play();
        }

        /// <summary>
        /// Reaches finish, then rings around it with overshoots of bounce, half of it and a tenth
        /// of it. With start 0, finish 1, bounce .2 and a diff of 1, the keys run 0, 1, 1.2, 1,
        /// 0.9, 1, 1.02, 1; the second branch mirrors the rings for a falling value.
        /// </summary>
        private float Pop_Surge(float percent, float start, float finish, float bounce)
        {
            GuidedPoint[] points;
            float diff = Tool.FindDifference(start, finish);
            if (start < finish)
            {
                points = new GuidedPoint[8]
                {
                    new GuidedPoint(start,0,75,0),
                    new GuidedPoint(finish,10,75,0),
                    new GuidedPoint(finish+diff*(bounce),10,25,0),
                    new GuidedPoint(finish,10,50,0),
                    new GuidedPoint(finish-diff*(bounce*.5f),10,12.5f,0),
                    new GuidedPoint(finish,10,25,0),
                    new GuidedPoint(finish+diff*(bounce*.1f),10,6.25f,0),
                    new GuidedPoint(finish,10,0,0),
                };
            }
            else
            {
                points = new GuidedPoint[8]
                {
                    new GuidedPoint(start,0,75,0),
                    new GuidedPoint(finish,10,75,0),
                    new GuidedPoint(finish-diff*(bounce),10,25,0),
                    new GuidedPoint(finish,10,50,0),
                    new GuidedPoint(finish+diff*(bounce*.5f),10,12.5f,0),
                    new GuidedPoint(finish,10,25,0),
                    new GuidedPoint(finish-diff*(bounce*.1f),10,6.25f,0),
                    new GuidedPoint(finish,10,0,0),
                };
            }

            return Tool.Path(percent, points);
        }
        /// <summary>
        /// Like Pop_Surge but without the first stop at finish: the value flies straight from start
        /// to the first overshoot. Moving from 1000 to 400 with bounce .15 and a diff of 600, the
        /// keys are 1000, 310, 400, 445, 400, 391, 400.
        /// </summary>
        private float Move_Surge(float percent, float start, float finish, float bounce)
        {
            GuidedPoint[] points;
            float diff = Tool.FindDifference(start, finish);
            if (start < finish)
            {
                points = new GuidedPoint[7]
                {
                    new GuidedPoint(start,0,75,0),
                    new GuidedPoint(finish+diff*(bounce),10,25,0),
                    new GuidedPoint(finish,10,50,0),
                    new GuidedPoint(finish-diff*(bounce*.5f),10,12.5f,0),
                    new GuidedPoint(finish,10,25,0),
                    new GuidedPoint(finish+diff*(bounce*.1f),10,6.25f,0),
                    new GuidedPoint(finish,10,0,0),
                };
            }
            else
            {
                points = new GuidedPoint[7]
                {
                    new GuidedPoint(start,0,75,0),
                    new GuidedPoint(finish-diff*(bounce),10,25,0),
                    new GuidedPoint(finish,10,50,0),
                    new GuidedPoint(finish+diff*(bounce*.5f),10,12.5f,0),
                    new GuidedPoint(finish,10,25,0),
                    new GuidedPoint(finish-diff*(bounce*.1f),10,6.25f,0),
                    new GuidedPoint(finish,10,0,0),
                };
            }

            return Tool.Path(percent, points);
        }
        /// <summary>
        /// Pulls back away from finish by bounce times diff, overshoots finish by half that, then
        /// settles; the branch is chosen by whether the value falls or rises.
        /// </summary>
        private float Jerk(float percent, float start, float finish, float bounce)
        {
            GuidedPoint[] points;
            float diff = Tool.FindDifference(start, finish);
            if (start > finish)
            {
                points = new GuidedPoint[4]
                {
                    new GuidedPoint(start,0,30,0),
                    new GuidedPoint(start+diff*(bounce),30,0,0),
                    new GuidedPoint(finish-diff*(bounce*.5f),50,50,0),
                    new GuidedPoint(finish,20,25,0)
                };
            }
            else
            {
                points = new GuidedPoint[4]
                {
                    new GuidedPoint(start,0,30,0),
                    new GuidedPoint(start-diff*(bounce),30,0,0),
                    new GuidedPoint(finish+diff*(bounce*.5f),50,50,0),
                    new GuidedPoint(finish,20,25,0)
                };
            }

            return Tool.Path(percent, points);
        }
    }
}
