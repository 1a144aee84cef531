/*
 * Title screen: the logo and a Press Start prompt pop in, a host greets the player, and the first
 * controller to press Start becomes player one. Enter and Exit run on Scene_Timer's timetable.
 * Controller_Input starts the prompt's bounce; once PressStart reports Bounced, it opens the save
 * container and either goes to overscan setup when no settings file exists, or copies the saved
 * settings in and goes to the main menu.
 */
using System;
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
using ThePerfectMatch.Scenes;
using ThePerfectMatch.Objects;


namespace ThePerfectMatch.Menus
{
    class SplashMenu : Menu
    {
        Frame Logo_Frame;
        GuiAction Logo;
        GuiAction Logo_BG;
        GuiAction Logo_The;
        GuiAction Logo_Perfect;
        GuiAction Logo_Match;

        GuiAction PressStart;
        Text PressStart_Text;

        Event Logo_Event = new Event();

        Timer Scene_Timer;

        public SplashMenu(SceneManager scene_manager, string name)
            : base(scene_manager, name)
        {
        }

        /// <summary>
        /// The logo's four parts sit in Logo_Frame at the top, Press Start below; both leave
        /// upwards and downwards on exit.
        /// </summary>
        public override void Load()
        {
            base.Load();

            // Made with no layer; their frames join Logo_Frame, so the four parts move as one with
            // Logo, each offset from the logo's centre.
            Logo_BG = Create_Gui(null, "Game/Menus/Logo/Logo_BG", 0, 0);
            Logo_The = Create_Gui(null, "Game/Menus/Logo/Logo_The", -150, -60);
            Logo_Perfect = Create_Gui(null, "Game/Menus/Logo/Logo_Perfect", 0, 0);
            Logo_Match = Create_Gui(null, "Game/Menus/Logo/Logo_Match", 100, 70);
            Logo_Frame = new Frame();
            foreach (GuiAction part in new GuiAction[] { Logo_BG, Logo_The, Logo_Perfect, Logo_Match })
            {
                Logo_Frame.Add_Frame(part.General_Frame);
                part.PopIn_Timer.Set_Limit(TimeSpan.FromSeconds(0.5));
                part.Bounce_Timer.Set_Limit(TimeSpan.FromSeconds(0.5));
            }
            Logo = new GuiAction(Settings, this, Scene_Layer, Logo_Frame);
            Logo.General_Frame.Pos = new Vector3(640, 260, 0);
            // On exit the logo leaves 600 pixels upward over 1.25 s.
            Logo.Set_MoveOut();
            Logo.MoveY_Finish = -600;
            Logo.MoveY_Timer.Set_Limit(TimeSpan.FromSeconds(1.25));

            PressStart_Text = Create_Text("Press Start");
            PressStart = Create_Gui(Scene_Layer, "Game/Menus/Press_Start", 640, 560);
            PressStart.Img.Add_Frame(PressStart_Text.Body);
            // Drawn at z 1, over the prompt image, and shifted 120 pixels left.
            PressStart_Text.Body.Pos = new Vector3(-120, -16, 1);
            PressStart.PopIn_Timer.Set_Limit(TimeSpan.FromSeconds(0.5));
            PressStart.Bounce_Timer.Set_Limit(TimeSpan.FromSeconds(0.5));
            PressStart.Set_MoveOut();
            // On exit the prompt leaves 400 pixels downward over 1 s.
            PressStart.MoveY_Finish = 400;
            PressStart.MoveY_Timer.Set_Limit(TimeSpan.FromSeconds(1));

            Scene_Timer = new Timer(Time_Manager);
            // Holds at each limit; 0.5 s is the first step of Enter.
            Scene_Timer.Set_Limit(TimeSpan.FromSeconds(0.5));
            Scene_Timer.OnLimitReach = LimitAction.Hold;
        }

        public override void Update()
        {
            base.Update();
        }

        /// <summary>
        /// The logo's parts pop in together at 0.5 s, Press Start at 1 s; entered at 1.5 s.
        /// </summary>
        public override void Enter()
        {
            if (Init)
            {
                Scene_Layer.IsActive = true;
                Scene_Timer.Play();
                Init = false;
            }

            if (Scene_Timer.Get_Time() == TimeSpan.FromSeconds(0.5))
            {
                Logo_BG.PopIn_Timer.Play();
                Logo_The.PopIn_Timer.Play();
                Logo_Perfect.PopIn_Timer.Play();
                Logo_Match.PopIn_Timer.Play();

                Scene_Timer.Set_Limit(TimeSpan.FromSeconds(1));
                Scene_Timer.Resume();
            }
            if (Scene_Timer.Get_Time() == TimeSpan.FromSeconds(1))
            {
                PressStart.PopIn_Timer.Play();

                Scene_Timer.Set_Limit(TimeSpan.FromSeconds(1.5));
                Scene_Timer.Resume();
            }

            Logo_BG.Pop_In();
            Logo_The.Pop_In();
            Logo_Perfect.Pop_In();
            Logo_Match.Pop_In();
            PressStart.Pop_In();

            if (Scene_Timer.Get_Time() == TimeSpan.FromSeconds(1.5))
            {
                Entered = true;
            }

            base.Enter();
        }

        /// <summary>
        /// A host greets once; Press Start bounces when pressed.
        /// </summary>
        public override void Run()
        {
            if (Init)
            {
                Host_Cue.Say_Next(this, Settings.VoiceLevel, HostScript.Line.SplashGreeting);
                Init = false;
            }

            PressStart.Bounce();

            base.Run();
        }

        public override void Exit()
        {
            // First call: the prompt starts moving down at once, and the timer runs toward 0.5 s.
            if (Init)
            {
                PressStart.MoveY_Timer.Play();

                Scene_Timer.Set_Limit(new TimeSpan(0, 0, 0, 0, 500));
                Scene_Timer.Play();

                Init = false;
            }

            // At 0.5 s the logo starts its 1.25 s move, which ends at 1.75 s, the moment Exited is
            // set.
            if (Scene_Timer.Get_Time() == new TimeSpan(0, 0, 0, 0, 500))
            {
                Logo.MoveY_Timer.Play();

                Scene_Timer.Set_Limit(new TimeSpan(0, 0, 0, 1, 750));
                Scene_Timer.Resume();
            }

            Logo_BG.Bounce();          
            Logo_The.Bounce();
            Logo_Perfect.Bounce();
            Logo_Match.Bounce();
            PressStart.Move_Y();
            Logo.Move_Y();

            if (Scene_Timer.Get_Time() == new TimeSpan(0, 0, 0, 1, 750))
            {
                Exited = true;
            }

            base.Exit();
        }

        public override void Controller_Input()
        {
            // Runs only while no player is in control: the controller that pressed Start is added
            // and becomes Player_1, so later presses are ignored here.
            if (MainGameScene.Player_in_Control == null && Controller_Manager.Pressed_Start() != null)
            {
                Player_Manager.Add_Player(Controller_Manager.Pressed_Start());
                MainGameScene.Player_in_Control = Player_Manager.Player_1;
                PressStart.Bounce_Timer.Play();
                Sound_Pop1.Play(Settings.EffectLevel);
            }

            // Checked every frame after the press; nothing happens until PressStart reports
            // Bounced.
            if (PressStart.Bounced)
            {
                Storage_Manager.Set_Container("Saved Data");

                // A first run with no saved settings goes to overscan setup instead of the main
                // menu.
                if (Storage_Manager.File_Exists("Settings") == false)
                {
                    Switch_to_GameMode(GameScene.GameModes.OverscanSetup);
                }
                else
                {
                    // Loads the settings using the runtime type of the current Options_Settings. The
                    // fields are copied into the existing object, which GameShow and every panel
                    // hold.
                    OptionsData Data = (OptionsData)Storage_Manager.Load(MainGameScene.Options_Settings.GetType(), "Settings");
                    MainGameScene.Options_Settings.VoiceLevel = Data.VoiceLevel;
                    MainGameScene.Options_Settings.EffectLevel = Data.EffectLevel;
                    MainGameScene.Options_Settings.MusicLevel = Data.MusicLevel;
                    MainGameScene.Options_Settings.OverscanAmount = Data.OverscanAmount;
                    MainGameScene.Options_Settings.Positioning_X = Data.Positioning_X;
                    MainGameScene.Options_Settings.Positioning_Y = Data.Positioning_Y;
                   
                    Switch_to_GameMode(GameScene.GameModes.Main);
                }
                
            }
        }
    }
}
