/*
 * Runs the hosts' introduction of the show in three timed phases: Enter slides both hosts in, Run
 * chains their spoken lines, and Exit slides them back out. A single Scene_Timer paces every
 * phase. It holds at its limit, and each step fires when the time equals the current limit, then
 * raises the limit and resumes, so the steps can only run in order. Each phase does its one-time
 * setup while Init is true and then clears it. Pressing A in any phase fades straight to the round
 * start.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using GameFrame;
using ThePerfectMatch.Scenes;
using GameNs = GameFrame.Nodes;
using ElementNs = GameFrame.Nodes.Elements;
using GuiNs = ThePerfectMatch.Objects;
using Host = ThePerfectMatch.Objects.HostScript;

namespace ThePerfectMatch.Menus
{
    /// <summary>
    /// Host introduction. The hosts slide in, then speak a chain of greeting lines before the
    /// contestant intro.
    /// </summary>
    class ShowIntroMenu : Menu
    {
        public ShowIntroMenu(SceneManager scene_manager, string name) : base(scene_manager, name)
        {
        }

        #region variables
        GuiNs.MaleHost Male_Host;
        GuiNs.FemaleHost Female_Host;
        ElementNs.Image Help;

        Timer Scene_Timer, Voice_Timer;
        #endregion

        #region Methods
        /// <summary>
        /// The hosts wait off screen on each side; the skip help sits at the bottom.
        /// </summary>
        public override void Load()
        {
            base.Load();

            Male_Host = new GuiNs.MaleHost(Settings, this);
            Female_Host = new GuiNs.FemaleHost(Settings, this);
            foreach (GuiNs.Host host in new GuiNs.Host[] { Male_Host, Female_Host })
            {
                // The host parts join Scene_Layer, so they stay hidden until Enter sets that layer
                // active.
                host.Parts.Add_to_Layer(Scene_Layer);
                host.Parts.General_Frame.Pos = new Vector3(640, 420, 0);
                host.Set_MoveIn();
            }

            Help = new ElementNs.Image(Load_Texture2D("Game/Menus/Help_Skip"));
            Help.Pos = new Vector3(640, 670, 0);
            Help.Pos_Cntr = new Vector3(.5f, .5f, 0);
            Scene_Layer.Add_Image(Help);

            Scene_Timer = new Timer(Time_Manager);
            // Hold keeps the time at exactly 2.5s once it is reached, which the equality check in
            // Enter depends on.
            Scene_Timer.Set_Limit(TimeSpan.FromSeconds(2.5));
            Scene_Timer.OnLimitReach = LimitAction.Hold;
        }

        public override void Update()               // Update
        {
            base.Update();
        }

        public override void Enter()          // Enter Intro, Scene Layer as Parent/Update  
        {
            if (Init == true)
            {
                Scene_Layer.IsActive = true;
                Scene_Timer.Play();

                Init = false;
            }

            // At 2.5s the hosts start sliding in to ±300. Enter finishes at 4s.
            if (Scene_Timer.Get_Time() == TimeSpan.FromSeconds(2.5))
            {
                Male_Host.Set_MoveIn();
                // This is set after Set_MoveIn, so this target is the one in force when the slide
                // starts.
                Male_Host.Parts.MoveX_Finish = -300;
                Male_Host.Parts.MoveX_Timer.Play();

                Female_Host.Set_MoveIn();
                Female_Host.Parts.MoveX_Finish = 300;
                Female_Host.Parts.MoveX_Timer.Play();

                Scene_Timer.Set_Limit(TimeSpan.FromSeconds(4));
                Scene_Timer.Resume();
            }

            // These run every frame rather than only at the 2.5s step, so the slide keeps going
            // until each host's own move timer finishes.
            Male_Host.Parts.Move_X();
            Female_Host.Parts.Move_X();

            if (Scene_Timer.Get_Time() == TimeSpan.FromSeconds(4))
            {
                Entered = true;                        // Enter has finished.
            }

            // The skip is checked before Entered is set, so A works even while the hosts are still
            // sliding in.
            if (Controller_in_Use.A_Down())
            {
                Fade_to_GameMode(GameScene.GameModes.RoundStart);
            }

            base.Enter();
        }

        public override void Run()
        {
            if (Init == true)
            {
                // Run reuses Scene_Timer from the first line, with a limit of 1s.
                Host_Cue.Set_Random_SpokeLast();
                Host_Cue.Say_Next(this, Settings.VoiceLevel, Host.Line.IntroGreeting);
                Scene_Timer.Set_Limit(TimeSpan.FromSeconds(1));
                Scene_Timer.Play();

                Init = false;
            }

            // Each line waits for both its time step and for the hosts to stop talking. For
            // example, if the greeting runs for 3s, the timer holds at 1s until then, and the
            // chit-chat starts at 3s rather than 1s.
            if (Scene_Timer.Get_Time() == TimeSpan.FromSeconds(1) &&
                Host_Cue.Is_NotTalking() == true)
            {
                Host_Cue.Set_Random_SpokeLast();
                Host_Cue.Say_Next(this, Settings.VoiceLevel, Host.Line.IntroChitChat);
                Scene_Timer.Set_Limit(TimeSpan.FromSeconds(2));
                Scene_Timer.Resume();
            }

            if (Scene_Timer.Get_Time() == TimeSpan.FromSeconds(2) &&
                Host_Cue.Is_NotTalking() == true)
            {
                // Every cue picks a new random speaker before its line, so either host may say any
                // line.
                Host_Cue.Set_Random_SpokeLast();
                // A second chit-chat line is chosen with Get_NonRepeatedNum, which excludes the
                // last line used, so the same line is not spoken twice in a row. The range's upper
                // bound is IntroChitChat's line count.
                Host_Cue.Say_Next_Specific(this, Settings.VoiceLevel, Host.Line.IntroChitChat, Tool.Get_NonRepeatedNum(1, Host.LineCount[(int)Host.Line.IntroChitChat],
                    Host_Cue.Get_LastLineUsed()));
                Scene_Timer.Set_Limit(TimeSpan.FromSeconds(3));
                Scene_Timer.Resume();
            }

            if (Scene_Timer.Get_Time() == TimeSpan.FromSeconds(3) &&
                Host_Cue.Is_NotTalking() == true)
            {
                Host_Cue.Set_Random_SpokeLast();
                // Each step raises the limit by 1s, from 1s up to 5s, and that last limit is the
                // one the fade below waits on.
                Host_Cue.Say_Next(this, Settings.VoiceLevel, Host.Line.BeforeWeStart);
                Scene_Timer.Set_Limit(TimeSpan.FromSeconds(4));
                Scene_Timer.Resume();
            }
            if (Scene_Timer.Get_Time() == TimeSpan.FromSeconds(4) &&
                Host_Cue.Is_NotTalking() == true)
            {
                Host_Cue.Set_Random_SpokeLast();
                Host_Cue.Say_Next(this, Settings.VoiceLevel, Host.Line.ContestantIntro);
                Scene_Timer.Set_Limit(TimeSpan.FromSeconds(5));
                Scene_Timer.Resume();
            }
            // The fade to the contestant intro only happens after the final line has finished.
            if (Scene_Timer.Get_Time() == TimeSpan.FromSeconds(5) &&
                Host_Cue.Is_NotTalking() == true)
            {
                Fade_to_GameMode(GameScene.GameModes.ContestantIntro);
            }


            base.Run();
        }

        public override void Exit()         // Sent to SceneManager: Exit has finished.
        {
            if (Init == true)
            {
                Male_Host.Set_MoveOut();
                // The hosts leave from ±300, the positions the Enter slide brought them to. Exit
                // takes 2s.
                Male_Host.Parts.MoveX_Start = -300;
                Male_Host.Parts.MoveX_Timer.Play();

                Female_Host.Set_MoveOut();
                Female_Host.Parts.MoveX_Start = 300;
                Female_Host.Parts.MoveX_Timer.Play();

                // Exit reuses the same timer again, with a 2s limit that matches the time the exit
                // takes.
                Scene_Timer.Set_Limit(TimeSpan.FromSeconds(2));
                Scene_Timer.Play();

                Init = false;
            }
            // The hosts' slide is driven each frame for the whole of Exit, not only on the first
            // call.
            Male_Host.Parts.Move_X();
            Female_Host.Parts.Move_X();

            if (Scene_Timer.Get_Time() == TimeSpan.FromSeconds(2))
            {
                Exited = true;
            }

            // A skips to the round start here as well, without waiting for the hosts to finish
            // leaving.
            if (Controller_in_Use.A_Down())
            {
                Fade_to_GameMode(GameScene.GameModes.RoundStart);
            }
            base.Exit();
        }




        public override void Controller_Input()     // Controller Input
        {
            if (Controller_in_Use.A_Down())
            {
                Fade_to_GameMode(GameScene.GameModes.RoundStart);
            }
        }
        #endregion
    }
}
