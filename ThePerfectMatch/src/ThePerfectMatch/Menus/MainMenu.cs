/*
 * Drives the game's main menu scene: Load builds the logo from four layered parts, the two hosts,
 * six selectable entries with their description images and a help panel, and Enter, Run and Exit
 * then animate them pass by pass. Enter and Exit are sequenced by Scene_Timer, which is stepped
 * from one limit to the next so that each animation starts at a fixed moment, and they set Entered
 * or Exited when their last step is reached. Run keeps the logo bouncing and has the hosts speak
 * chit-chat lines after random pauses timed by Voice_Timer. Controller_Input moves through the
 * entries and maps the confirmed entry to a game mode. Trial_Mode relabels the Buy entry once the
 * game is no longer in trial mode.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using GameFrame;
using GameFrame.Nodes;
using GameFrame.Nodes.Elements;
using ThePerfectMatch.Scenes;
using ThePerfectMatch.Menus;
using ThePerfectMatch.Objects;

namespace ThePerfectMatch.Menus
{
    /// <summary>
    /// Which entry is confirmed is read from the selector's index, so the order of the Selection
    /// array built in Load is what the switch in Controller_Input depends on.
    /// </summary>
    class MainMenu : Menu
    {
        //-----------------------------------------------Nodes
        private Frame
            Description_Frame = new Frame();
        // Logo
        private Frame
            Logo_Frame;
        /// <summary>
        /// Logo moves the whole logo vertically, while the four part actions only bounce, each on
        /// its own timer, inside Logo's frame.
        /// </summary>
        private GuiAction
            Logo,
            Logo_BG,
            Logo_The,
            Logo_Perfect,
            Logo_Match;
        // Hosts
        private MaleHost Male_Host;
        private FemaleHost Female_Host;        
        // Descriptions
        private GuiAction
            Help,
            Descriptions,
            MatchUp,
                MatchUp_Description;
            /// <summary>
            /// Each entry keeps its label Text and its description action from Create_Selection;
            /// only the Buy pair is changed afterwards, by Trial_Mode.
            /// </summary>
            Text
                MatchUp_Text;
        private GuiAction
            Options,
                Options_Description;
            Text
                Options_Text;
        private GuiAction
            Ratings,
                Ratings_Description;
            Text
                Ratings_Text;
        private GuiAction
            Tutorial,
                Tutorial_Description;
            Text
                Tutorial_Text;
        private GuiAction
            ExitGame,
                ExitGame_Description;
            Text
                ExitGame_Text;
        private GuiAction
            BuyGame,
                BuyGame_Description;
            Text
                BuyGame_Text;
                /// <summary>
                /// Swapped into the Buy description's first image once the game is bought.
                /// </summary>
                Texture2D GameBought_ThankYou;
        // Timers        
        private Timer
            Scene_Timer,
            Voice_Timer;
        // Selections
        private Selection
            MatchUp_Selection,
            Options_Selection,
            Ratings_Selection,
            Tutorial_Selection,
            ExitGame_Selection,
            BuyGame_Selection;
        /// <summary>
        /// Main_Selections fixes the entry order, 0 to 5, that Controller_Input's switch relies on.
        /// </summary>
        private Selectables Main_Selections;
        private Selector Main_Selector;

        //-----------------------------------------------Constructors
        public MainMenu(SceneManager scene_manager,
            String name)
            : base(scene_manager, name)
        {
        }
        
        
        //-----------------------------------------------Methods
        // Scene
        /// <summary>
        /// Logo at the top, hosts off to each side, the six entries in the selector at the bottom
        /// and the current entry's description in the middle.
        /// </summary>
        public override void Load()
        {
            base.Load();

            // The parts are created with no layer and placed relative to Logo_Frame: The sits 80
            // left of and 30 above the background, and Match sits 50 right and 35 below.
            Logo_BG = Create_Gui(null, "Game/Menus/Logo/SmallLogo_BG", 0, 0);
            Logo_The = Create_Gui(null, "Game/Menus/Logo/SmallLogo_The", -80, -30);
            Logo_Perfect = Create_Gui(null, "Game/Menus/Logo/SmallLogo_Perfect", 0, 0);
            Logo_Match = Create_Gui(null, "Game/Menus/Logo/SmallLogo_Match", 50, 35);
            Logo_Frame = new Frame();
            foreach (GuiAction part in new GuiAction[] { Logo_BG, Logo_The, Logo_Perfect, Logo_Match })
            {
                Logo_Frame.Add_Frame(part.General_Frame);
                part.Bounce_Timer.Set_Limit(TimeSpan.FromSeconds(0.5));
            }
            // Logo wraps all four part frames, so moving Logo carries the parts with it while each
            // still bounces on its own 0.5 s timer.
            Logo = new GuiAction(Settings, this, Scene_Layer, Logo_Frame);
            Logo.General_Frame.Pos = new Vector3(640, 40, 0);
            // The logo slides from y -685 to 50 over the 0.5 s MoveY limit when Enter plays the
            // timer; Exit swaps the two ends to slide it back.
            Logo.MoveY_Start = -685;
            Logo.MoveY_Finish = 50;
            Logo.MoveY_Timer.Set_Limit(TimeSpan.FromSeconds(0.5));

            Male_Host = new MaleHost(Settings, this);
            Female_Host = new FemaleHost(Settings, this);
            foreach (Host host in new Host[] { Male_Host, Female_Host })
            {
                // Both hosts share one anchor at (640, 420); Set_MoveIn readies them here, and
                // Enter calls it again just before playing the move.
                host.Parts.Add_to_Layer(Scene_Layer);
                host.Parts.General_Frame.Pos = new Vector3(640, 420, 0);
                host.Set_MoveIn();
            }

            // Each call returns the Selection and, through the out arguments, the entry's action,
            // its label Text and its description action, built from the given label and
            // description texture path.
            MatchUp_Selection = Create_Selection("Match Up", "Game/Menus/Main/Desc_MatchUp", out MatchUp, out MatchUp_Text, out MatchUp_Description);
            Options_Selection = Create_Selection("Options", "Game/Menus/Main/Desc_Options", out Options, out Options_Text, out Options_Description);
            Ratings_Selection = Create_Selection("Ratings", "Game/Menus/Main/Desc_Ratings", out Ratings, out Ratings_Text, out Ratings_Description);
            Tutorial_Selection = Create_Selection("Tutorial", "Game/Menus/Main/Desc_Tutorial", out Tutorial, out Tutorial_Text, out Tutorial_Description);
            ExitGame_Selection = Create_Selection("Exit", "Game/Menus/Main/Desc_Exit", out ExitGame, out ExitGame_Text, out ExitGame_Description);
            BuyGame_Selection = Create_Selection("Buy", "Game/Menus/Main/Desc_Buy", out BuyGame, out BuyGame_Text, out BuyGame_Description);
            // Loaded up front so that Trial_Mode can swap it in without loading anything.
            GameBought_ThankYou = Load_Texture2D("Game/Menus/Main/Desc_Bought");

            // The order here sets the indices Controller_Input switches on: 0 Match Up, 1 Options,
            // 2 Ratings, 3 Tutorial, 4 Exit, 5 Buy.
            Main_Selections = new Selectables(this, new Selection[] { MatchUp_Selection, Options_Selection, Ratings_Selection, Tutorial_Selection, ExitGame_Selection, BuyGame_Selection });
            Main_Selector = new Selector(Settings, this, Scene_Layer, Main_Selections);
            Main_Selector.Body.General_Frame.Pos = new Vector3(640, 560, 0);

            // The descriptions pop in on their own panel, away from the selector.
            Main_Selector.Body_Frame.Remove_Frame(Main_Selector.Attachments_Frame);
            // Moving Attachments_Frame into Description_Frame lets Descriptions place it at (640,
            // 320) and pop it in and out apart from the selector body at (640, 560).
            Description_Frame.Add_Frame(Main_Selector.Attachments_Frame);
            Descriptions = new GuiAction(Settings, this, Scene_Layer, Description_Frame);
            Descriptions.General_Frame.Pos = new Vector3(640, 320, 0);

            Help = Create_Gui(Scene_Layer, "Game/Menus/Main/Help_Main", 640, 670);
            // All three panels pop in and out over 0.5 s, which matches the 0.5 s gaps between the
            // steps in Enter and Exit.
            foreach (GuiAction panel in new GuiAction[] { Main_Selector.Body, Descriptions, Help })
            {
                panel.PopIn_Timer.Set_Limit(TimeSpan.FromSeconds(0.5));
                panel.PopOut_Timer.Set_Limit(TimeSpan.FromSeconds(0.5));
            }

            // Hold keeps Scene_Timer at its limit, which lets Enter and Exit test for exact limit
            // values before they raise the limit and resume.
            Scene_Timer = new Timer(Time_Manager);
            Scene_Timer.Set_Limit(TimeSpan.FromSeconds(1.5));
            Scene_Timer.OnLimitReach = LimitAction.Hold;
            // Back at zero after each line's pause, when the next host speaks.
            Voice_Timer = new Timer(Time_Manager);
            Voice_Timer.OnLimitReach = LimitAction.No_Action;
        }

        public override void Update()
        {
            base.Update();       
        }

        /// <summary>
        /// Scene_Timer runs a timeline of chained limits: at 1.5 s the logo slides in, at 2 s the
        /// selector pops in, at 2.5 s the hosts move in, at 3 s the descriptions and at 3.5 s the
        /// help panel appear, from 4.0 to 4.3 s the logo parts bounce one after another, and at 4.4
        /// s entry is done.
        /// </summary>
        public override void Enter()
        {
            //---Initialize
            if (Init)
            {
                // This block runs once per entry because it clears Init; Scene_Layer is made
                // active before anything moves.
                Scene_Layer.IsActive = true;
                Scene_Timer.Play();
                Init = false;
            }
            //---Animations
            // Logo
            if (Scene_Timer.Get_Time() == TimeSpan.FromSeconds(1.5))
            {
                // Each step starts its animation and then raises the limit and resumes. If a limit
                // and its check ever differ, the timer holds at that limit and the later steps
                // never run.
                Logo.MoveY_Timer.Play();

                Scene_Timer.Set_Limit(TimeSpan.FromSeconds(2));
                Scene_Timer.Resume();
            }
            // Selector
            if (Scene_Timer.Get_Time() == TimeSpan.FromSeconds(2))
            {
                Main_Selector.Body.PopIn_Timer.Play();

                Scene_Timer.Set_Limit(TimeSpan.FromSeconds(2.5));
                Scene_Timer.Resume();
            }
            // Male and Female Host
            if (Scene_Timer.Get_Time() == TimeSpan.FromSeconds(2.5))
            {
                Male_Host.Set_MoveIn();
                Male_Host.Parts.MoveX_Timer.Play();
                Female_Host.Set_MoveIn();
                Female_Host.Parts.MoveX_Timer.Play();

                Scene_Timer.Set_Limit(TimeSpan.FromSeconds(3));
                Scene_Timer.Resume();
            }
            //Descriptions
            if (Scene_Timer.Get_Time() == TimeSpan.FromSeconds(3))
            {
                Descriptions.PopIn_Timer.Play();

                Scene_Timer.Set_Limit(TimeSpan.FromSeconds(3.5));
                Scene_Timer.Resume();
            }            
            // Help
            if (Scene_Timer.Get_Time() == TimeSpan.FromSeconds(3.5))
            {
                Help.PopIn_Timer.Play();

                Scene_Timer.Set_Limit(TimeSpan.FromSeconds(4));
                Scene_Timer.Resume();
            }            
            // Logo
            if (Scene_Timer.Get_Time() == TimeSpan.FromSeconds(4))
            {
                Logo_BG.Bounce_Timer.Play();

                // The 4.1f, 4.2f, 4.3f and 4.4f limits are matched by checks that use the same
                // float literals, so both sides build the same TimeSpan; keep each pair written
                // the same way.
                Scene_Timer.Set_Limit(TimeSpan.FromSeconds(4.1f));
                Scene_Timer.Resume();
            }            
            if (Scene_Timer.Get_Time() == TimeSpan.FromSeconds(4.1f))
            {
                Logo_The.Bounce_Timer.Play();

                Scene_Timer.Set_Limit(TimeSpan.FromSeconds(4.2f));
                Scene_Timer.Resume();
            }
            if (Scene_Timer.Get_Time() == TimeSpan.FromSeconds(4.2f))
            {
                Logo_Perfect.Bounce_Timer.Play();

                Scene_Timer.Set_Limit(TimeSpan.FromSeconds(4.3f));
                Scene_Timer.Resume();
            }
            if (Scene_Timer.Get_Time() == TimeSpan.FromSeconds(4.3f))
            {
                Logo_Match.Bounce_Timer.Play();

                Scene_Timer.Set_Limit(TimeSpan.FromSeconds(4.4f));
                Scene_Timer.Resume();
            }

            //---Actions
            // Male and Female Host
            Male_Host.Parts.Move_X();
            // Move_X and the calls below run on every pass, while the steps above only start their
            // timers.
            Female_Host.Parts.Move_X();
            // Help
            Help.Pop_In();
            // Selector
            Main_Selector.Body.Pop_In();
            // Descriptions
            Descriptions.Pop_In();
            // Logo
            Logo.Move_Y();
            Logo_BG.Bounce();
            Logo_The.Bounce();
            Logo_Perfect.Bounce();
            Logo_Match.Bounce();

            //---Change
            if (Scene_Timer.Get_Time() == TimeSpan.FromSeconds(4.4f))
            {
                // Reached once the last bounce step's 4.4 s limit is held.
                Entered = true;
            }

            //---Keep
            base.Enter();
        }

        /// <summary>
        /// Only the logo parts keep animating here; the selector, descriptions and hosts stay where
        /// Enter left them.
        /// </summary>
        public override void Run()
        {
            //---Initialize           
            if (Init)
            {
                Host_Cue.Set_Random_SpokeLast();

                Voice_Timer.Play();
                Init = false;
            }
            //---Animations
            Logo_BG.Bounce();
            Logo_The.Bounce();
            Logo_Perfect.Bounce();
            Logo_Match.Bounce();

            //---Actions
            // Host Voices
            if (Voice_Timer.Get_Time() == TimeSpan.FromSeconds(0))
            {
                // A line is spoken only on a pass where Voice_Timer reads exactly zero; the new
                // limit from Tool.Get_RandomNum(6, 10) seconds sets the pause before the next
                // line.
                Host_Cue.Say_Next(this, 
                    Settings.VoiceLevel, 
                    HostScript.Line.MainChitChat);

                Voice_Timer.Set_Limit(TimeSpan.FromSeconds(Tool.Get_RandomNum(6, 10)));
                Voice_Timer.Play();
            }

            //---Keep
            base.Run();
        }

        /// <summary>
        /// Reverse timeline: the selector and descriptions pop out at once, the help panel at 0.5
        /// s, the logo slides up while both hosts move out at 0.75 s, and Exited is set at 2 s,
        /// leaving 1.25 s for those moves.
        /// </summary>
        public override void Exit()
        {
            //---Initialize
            if (Init)
            {
                Main_Selector.Body.PopOut_Timer.Play();
                Descriptions.PopOut_Timer.Play();
                
                Scene_Timer.Set_Limit(TimeSpan.FromSeconds(0.5));
                Scene_Timer.Play();
                Init = false;
            }
            //---Animations
            // Help
            if (Scene_Timer.Get_Time() == TimeSpan.FromSeconds(.5))
            {
                Help.PopOut_Timer.Play();
        
                Scene_Timer.Set_Limit(TimeSpan.FromSeconds(.75));
                Scene_Timer.Resume();
            }
            // Logo
            if (Scene_Timer.Get_Time() == TimeSpan.FromSeconds(.75))
            {
                // Set_MoveOut comes before the ends are swapped, and MoveY_Start and MoveY_Finish
                // mirror the values from Load, so the logo retraces its entry path from 50 to
                // -685.
                Logo.Set_MoveOut();
                Logo.MoveY_Start = 50;
                Logo.MoveY_Finish = -685;
                Logo.MoveY_Timer.Play();
                // Male and Female Host
                Male_Host.Set_MoveOut();
                Male_Host.Parts.MoveX_Timer.Play();
                Female_Host.Set_MoveOut();
                Female_Host.Parts.MoveX_Timer.Play();

                Scene_Timer.Set_Limit(TimeSpan.FromSeconds(2));
                Scene_Timer.Resume();
            }

            //---Actions
            // Male and Female Host
            Male_Host.Parts.Move_X();
            Female_Host.Parts.Move_X();
            // Help
            Help.Pop_Out();
            // Selector
            Main_Selector.Body.Pop_Out();
            // Descriptions
            Descriptions.Pop_Out();
            // Logo
            Logo.Move_Y();
            Logo_BG.Bounce();
            Logo_The.Bounce();
            Logo_Perfect.Bounce();
            Logo_Match.Bounce();

            //---Change
            if (Scene_Timer.Get_Time() == TimeSpan.FromSeconds(2))
            {
                Exited = true;
            }

            //---Keep
            base.Exit();
        }

        // Actions
        public override void Controller_Input()
        {
            #region Main Menu Controller Movement

            // Left and right move the selection on every press, with no Delay_Timer gate.
            if (Controller_in_Use.DPadLeft_Down() ||
                Controller_in_Use.LeftThumbstickLeft_Down())
            {
                Main_Selector.Move_Minus();
            }
            if (Controller_in_Use.DPadRight_Down() ||
                Controller_in_Use.LeftThumbstickRight_Down())
            {
                Main_Selector.Move_Plus();
            }

            #endregion

            // Begin Main Menu Screen Selection Macros ------------------

            if (Delay_Timer.Get_Time() == TimeSpan.FromSeconds(0))
            {
                #region Main Menu Controller A Down

                // A and B are read only while Delay_Timer is at zero, and playing it after a press
                // holds off further confirms while it runs.
                if (Controller_in_Use.A_Down())
                {
                    // The cases follow the Selection order built in Load. An index outside 0 to 5
                    // matches no case but still plays the pop sound and starts Delay_Timer.
                    switch (Main_Selector.Selection_List.CurrentSelection)
                    {
                        // Playing the Game
                        case 0:
                            Fade_to_GameMode(GameScene.GameModes.GameSetup);
                            break;
                        // Changing Options
                        case 1:
                            Fade_to_GameMode(GameScene.GameModes.Options);
                            break;
                        // Looking at Ratings
                        case 2:
                            Fade_to_GameMode(GameScene.GameModes.Ratings);
                            break;
                        // Learning the Game
                        case 3:
                            Fade_to_GameMode(GameScene.GameModes.Tutorial);
                            break;
                        // Exiting the Game
                        case 4:
                            // Choosing Exit while the game is in trial mode leads to the Sell mode
                            // instead of Exit.
                            if (Microsoft.Xna.Framework.GamerServices.Guide.IsTrialMode)
                            {
                                Fade_to_GameMode(GameScene.GameModes.Sell);
                            }
                            else
                            {
                                Fade_to_GameMode(GameScene.GameModes.Exit);
                            }

                            break;
                        // Buying the Game
                        case 5:
                            // Buy calls Purchase_Game directly instead of fading to a mode.
                            MainGameScene.Purchase_Game();
                            break;
                    }

                    Delay_Timer.Play();
                    Sound_Pop1.Play(Settings.EffectLevel);
                }

                #endregion

                #region Main Menu Controller B Down

                if (Controller_in_Use.B_Down())
                {
                    // B goes back to the Splash mode with Switch_to_GameMode, not with the fade
                    // that A uses.
                    Switch_to_GameMode(GameScene.GameModes.Splash);
                    
                    Delay_Timer.Play();
                    Sound_Pop2.Play(Settings.EffectLevel);
                }

                #endregion
            }
            // End Main Menu Screen Selection Macros --------------------
        }

        /// <summary>
        /// Does nothing while the game is in trial mode. Once it is not, the Buy entry's label
        /// becomes "Bought", its description's first image becomes GameBought_ThankYou, and only
        /// then is base.Trial_Mode called.
        /// </summary>
        public override void Trial_Mode()
        {
            if (!Microsoft.Xna.Framework.GamerServices.Guide.IsTrialMode)
            {
                BuyGame_Text.Set_Text("Bought");
                BuyGame_Description.Img.Images[0].Txtr = GameBought_ThankYou;

                base.Trial_Mode();
            }
        }
    }
}
