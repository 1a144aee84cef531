/*
 * Title stage of a show: the two hosts stand on either side while Run plays a chain of host lines,
 * then switches to the show intro. Exit slides the hosts out and drops the logo in and out, then
 * fades to the round start. One Scene_Timer paces every phase. Each phase's first frame (Init)
 * sets a limit and plays the timer; later stages fire when the timer sits exactly on a limit and,
 * in Run and Exit, the hosts are silent. Pressing A fades to the round start from Enter, Exit or
 * Controller_Input.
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
    class ShowTitleMenu : Menu
    {
        public ShowTitleMenu(SceneManager scene_manager, string name) : base(scene_manager, name)
        {
        }

        #region variables
        GuiNs.MaleHost Male_Host;
        GuiNs.FemaleHost Female_Host;
        ElementNs.Image Help;
        GameNs.Frame Logo_Frame;
        GuiNs.GuiAction Logo;
        GuiNs.GuiAction Logo_BG;
        GuiNs.GuiAction Logo_The;
        GuiNs.GuiAction Logo_Perfect;
        GuiNs.GuiAction Logo_Match;

        Timer Scene_Timer;
        #endregion

        #region Methods
        /// <summary>
        /// The hosts stand at ±300, where the show intro left them; the big logo waits hidden
        /// above the screen until the exit brings it in.
        /// </summary>
        public override void Load()
        {
            base.Load();

            Male_Host = new GuiNs.MaleHost(Settings, this);
            Female_Host = new GuiNs.FemaleHost(Settings, this);
            foreach (GuiNs.Host host in new GuiNs.Host[] { Male_Host, Female_Host })
            {
                host.Parts.Add_to_Layer(Scene_Layer);
                host.Parts.General_Frame.Pos = new Vector3(640, 420, 0);
            }
            // Move_Frame carries the sideways offset from the shared centre (640, 420), putting
            // the hosts 300 left and right of it.
            Male_Host.Parts.Move_Frame.Pos.X = -300;
            Female_Host.Parts.Move_Frame.Pos.X = 300;

            Logo_BG = Create_Gui(null, "Game/Menus/Logo/Logo_BG", 0, 0);
            Logo_The = Create_Gui(null, "Game/Menus/Logo/Logo_The", -150, -60);
            Logo_Perfect = Create_Gui(null, "Game/Menus/Logo/Logo_Perfect", 0, 0);
            Logo_Match = Create_Gui(null, "Game/Menus/Logo/Logo_Match", 100, 70);
            Logo_Frame = new GameNs.Frame();
            foreach (GuiNs.GuiAction part in new GuiNs.GuiAction[] { Logo_BG, Logo_The, Logo_Perfect, Logo_Match })
            {
                Logo_Frame.Add_Frame(part.General_Frame);
            }
            // Hidden here; Exit sets Logo.Img active before the drop starts.
            Logo_Frame.IsActive = false;
            Logo = new GuiNs.GuiAction(Settings, this, Scene_Layer, Logo_Frame);
            Logo.General_Frame.Pos = new Vector3(640, 260, 0);
            // Once Exit starts it, the logo drops from 685 above its place to 50 below it over one
            // second.
            Logo.MoveY_Start = -685;
            Logo.MoveY_Finish = 50;
            Logo.MoveY_Timer.Set_Limit(TimeSpan.FromSeconds(1));

            Help = new ElementNs.Image(Load_Texture2D("Game/Menus/Help_Skip"));
            Help.Pos = new Vector3(640, 670, 0);
            Help.Pos_Cntr = new Vector3(.5f, .5f, 0);
            Scene_Layer.Add_Image(Help);

            Scene_Timer = new Timer(Time_Manager);
            Scene_Timer.Set_Limit(TimeSpan.FromSeconds(1));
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

            // Enter only waits one second for the timer; pressing A skips straight to the round
            // start.
            if (Scene_Timer.Get_Time() == TimeSpan.FromSeconds(1))
            {
                Entered = true;                        // Enter has finished.
            }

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
                Host_Cue.Set_Random_SpokeLast();        // Set random for pulling Host script
                Host_Cue.Say_Next(this, Settings.VoiceLevel, Host.Line.ContestantRemark);
                Scene_Timer.Set_Limit(TimeSpan.FromSeconds(1));
                Scene_Timer.Play();

                Init = false;
            }

            // Each stage needs the timer at its limit and the hosts silent, so a long line holds
            // the sequence at that stage until it ends.
            if (Scene_Timer.Get_Time() == TimeSpan.FromSeconds(1) &&
                Host_Cue.Is_NotTalking() == true)
            {
                // Unlike the other stages, no Set_Random_SpokeLast call comes before this line.
                Host_Cue.Say_Next(this, Settings.VoiceLevel, Host.Line.ConfirmRemark);
                Scene_Timer.Set_Limit(TimeSpan.FromSeconds(2));
                Scene_Timer.Resume();
            }
            if (Scene_Timer.Get_Time() == TimeSpan.FromSeconds(2) &&
                   Host_Cue.Is_NotTalking() == true)
            {
                Host_Cue.Set_Random_SpokeLast();

                Host_Cue.Say_Next(this, Settings.VoiceLevel, Host.Line.OnToGame1);
                Scene_Timer.Set_Limit(TimeSpan.FromSeconds(3));
                Scene_Timer.Resume();
            }
            if (Scene_Timer.Get_Time() == TimeSpan.FromSeconds(3) &&
                   Host_Cue.Is_NotTalking() == true)
            {
                Host_Cue.Set_Random_SpokeLast();

                Host_Cue.Say_Next(this, Settings.VoiceLevel, Host.Line.OnToGame2);
                Switch_to_GameMode(GameScene.GameModes.ShowIntro);
            }

            base.Run();
        }

        public override void Exit()         // Sent to SceneManager: Exit has finished.
        {
            if (Init == true)
            {
                Logo.Img.IsActive = true;

                // The slides start from the ±300 offsets where the hosts stand.
                Male_Host.Set_MoveOut();
                Male_Host.Parts.MoveX_Start = -300;
                Male_Host.Parts.MoveX_Timer.Play();

                Female_Host.Set_MoveOut();
                Female_Host.Parts.MoveX_Start = 300;
                Female_Host.Parts.MoveX_Timer.Play();
                
                Scene_Timer.Set_Limit(TimeSpan.FromSeconds(0.25));
                Scene_Timer.Play();

                Init = false;
            }

            // The title line and the logo drop start together once the hosts are silent after
            // 0.25s.
            if (Scene_Timer.Get_Time() == TimeSpan.FromSeconds(0.25) &&
                Host_Cue.Is_NotTalking() == true)
            {      
                Host_Cue.Set_Random_SpokeLast();
                Host_Cue.Say_Next(this, Settings.VoiceLevel, Host.Line.ThePerfectMatch);

                Logo.MoveY_Timer.Play();
                Scene_Timer.Set_Limit(TimeSpan.FromSeconds(0.5));
                Scene_Timer.Resume();
            }

            // Holds at 0.5s until the title line finishes. Then the logo is sent from 50 down to
            // 685, off the bottom of the screen.
            if (Scene_Timer.Get_Time() == TimeSpan.FromSeconds(0.5) &&
                Host_Cue.Is_NotTalking() == true)
            {
                Logo.MoveY_Start = 50;
                Logo.MoveY_Finish = 685;
                Logo.Set_MoveOut();
                Logo.MoveY_Timer.Play();
                Scene_Timer.Set_Limit(TimeSpan.FromSeconds(1.5));
                Scene_Timer.Resume();
            }

            // These calls run every frame to advance the slides started above.
            Male_Host.Parts.Move_X();
            Female_Host.Parts.Move_X();

            Logo.Move_Y();

            // Once the logo starts out, the timer reaches 1.5s a second later and the scene fades
            // to the round start. Pressing A jumps there at any point.
            if (Scene_Timer.Get_Time() == TimeSpan.FromSeconds(1.5))
            {
                Fade_to_GameMode(GameScene.GameModes.RoundStart);
            }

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
