/*
 * Pause screen offering Options, Tutorial, Ratings, Quit and Buy in a vertical Selector, with the
 * two hosts, the round number and a help strip around it. Load builds everything, and Enter plays
 * it in on Scene_Timer's schedule. While paused, Run has a host speak a pause line at random
 * intervals. Controller_Input moves the selector, acts on A by the selected index, and on B
 * returns to the play mode that matches the game show's state. Exit completes at once, and
 * Trial_Mode relabels the Buy entry once the game is no longer in trial mode.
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
using ThePerfectMatch.Objects;
using ThePerfectMatch.Scenes;

namespace ThePerfectMatch.Menus
{
    class PauseMenu : Menu
    {
        Frame Description_Frame = new Frame();

        GuiAction Round;
        Text Round_Text;
        MaleHost Male_Host;
        FemaleHost Female_Host;

        GuiAction Help;
        
        GuiAction Descriptions;
        GuiAction Options;
        GuiAction Options_Description;
        Text Options_Text;
        GuiAction Tutorial;
        GuiAction Tutorial_Description;
        Text Tutorial_Text;
        GuiAction Ratings;
        GuiAction Ratings_Description;
        Text Ratings_Text;
        GuiAction QuitGame;
        GuiAction QuitGame_Description;
        Text QuitGame_Text;
        GuiAction BuyGame;
        GuiAction BuyGame_Description;
        Text BuyGame_Text;
        
        /// <summary>
        /// Swapped into the Buy description by Trial_Mode.
        /// </summary>
        Texture2D GameBought_ThankYou;

        Timer Scene_Timer;
        /// <summary>
        /// Times the gaps between host lines; a new limit is set for each line.
        /// </summary>
        Timer Voice_Timer;

        Selection Options_Selection;
        Selection Tutorial_Selection;
        Selection Ratings_Selection;
        Selection QuitGame_Selection;
        Selection BuyGame_Selection;

        Selectables Main_Selections;

        Selector Main_Selector;

        public PauseMenu(SceneManager scene_manager, String name)
            : base(scene_manager, name)
        {
        }

        /// <summary>
        /// The round at the top, the hosts at each side, the five entries in a column in the
        /// middle with the current entry's description below them, and the help at the bottom.
        /// </summary>
        public override void Load()
        {
            base.Load();

            // The round counts are read once at load, giving text such as "Round 2 of 5".
            Round_Text = Create_Text("Round " + MainGameScene.Game_Show.Get_CurrentRound() + " of " + MainGameScene.Game_Show.Get_TotalRounds());
            Round_Text.Body.Pos = new Vector3(-114, -16, 0);
            Round = new GuiAction(Settings, this, Scene_Layer, Round_Text.Body);
            Round.General_Frame.Pos = new Vector3(640, 50, 0);
            // Drops in from 200 pixels above its place over half a second.
            Round.MoveY_Start = -200;
            Round.MoveY_Finish = 0;
            Round.MoveY_Timer.Set_Limit(TimeSpan.FromSeconds(0.5));

            Male_Host = new MaleHost(Settings, this);
            Female_Host = new FemaleHost(Settings, this);
            foreach (Host host in new Host[] { Male_Host, Female_Host })
            {
                host.Parts.Add_to_Layer(Scene_Layer);
                // Both hosts start at the centre; Enter sends them 400 pixels to either side.
                host.Parts.General_Frame.Pos = new Vector3(640, 420, 0);
                host.Set_MoveIn();
            }

            // Each call fills the title, text and description fields passed as out parameters.
            Options_Selection = Create_Selection("Options", "Game/Menus/Pause/Desc_Options", out Options, out Options_Text, out Options_Description);
            Tutorial_Selection = Create_Selection("Tutorial", "Game/Menus/Pause/Desc_Tutorial", out Tutorial, out Tutorial_Text, out Tutorial_Description);
            Ratings_Selection = Create_Selection("Ratings", "Game/Menus/Pause/Desc_Ratings", out Ratings, out Ratings_Text, out Ratings_Description);
            QuitGame_Selection = Create_Selection("Quit", "Game/Menus/Pause/Desc_Quit", out QuitGame, out QuitGame_Text, out QuitGame_Description);
            BuyGame_Selection = Create_Selection("Buy", "Game/Menus/Pause/Desc_Buy", out BuyGame, out BuyGame_Text, out BuyGame_Description);
            GameBought_ThankYou = Load_Texture2D("Game/Menus/Pause/Desc_Bought");

            // Array order is the index Controller_Input switches on, 0 Options through 4 Buy, so
            // reorder both together.
            Main_Selections = new Selectables(this, new Selection[] { Options_Selection, Tutorial_Selection, Ratings_Selection, QuitGame_Selection, BuyGame_Selection });
            Main_Selector = new Selector(Settings, this, Scene_Layer, Main_Selections);
            // A column: up and down step through the entries.
            Main_Selector.Set_X_Path(new GuidedPoint[] { new GuidedPoint(0, 0, 0, 0), new GuidedPoint(0, 100, 0, 0) });
            // Y runs from -150 at the start of the path to 150 at its end, so the entries stack
            // from top to bottom.
            Main_Selector.Set_Y_Path(new GuidedPoint[] { new GuidedPoint(-150, 0, 0, 0), new GuidedPoint(150, 100, 0, 0) });
            Main_Selector.Body.General_Frame.Pos = new Vector3(640, 290, 0);

            // The descriptions pop in on their own panel, below the selector.
            Main_Selector.Body_Frame.Remove_Frame(Main_Selector.Attachments_Frame);
            // The descriptions now sit at y 540 and pop in with Descriptions rather than with the
            // selector body.
            Description_Frame.Add_Frame(Main_Selector.Attachments_Frame);
            Descriptions = new GuiAction(Settings, this, Scene_Layer, Description_Frame);
            Descriptions.General_Frame.Pos = new Vector3(640, 540, 0);

            Help = Create_Gui(Scene_Layer, "Game/Menus/Pause/Help_Pause", 640, 670);
            foreach (GuiAction panel in new GuiAction[] { Main_Selector.Body, Descriptions, Help })
            {
                panel.PopIn_Timer.Set_Limit(TimeSpan.FromSeconds(0.5));
            }

            // Holds at each limit so the equality checks in Enter fire; the first step is at 1.5
            // s.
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

        public override void Enter()
        {
            if (Init)
            {
                Scene_Layer.IsActive = true;

                Scene_Timer.Play();

                Init = false;
            }

            // Hosts at 1.5 s, round at 2 s, selector at 2.5 s, descriptions at 3 s, help at 3.5 s,
            // entered at 4 s. Each block raises the limit to the next step's time, so it fires
            // only once.
            if (Scene_Timer.Get_Time() == new TimeSpan(0, 0, 0, 1, 500))
            {
                Male_Host.Set_MoveIn();
                // The male host ends 400 pixels left of centre and the female host 400 pixels
                // right.
                Male_Host.Parts.MoveX_Finish = -400;
                Male_Host.Parts.MoveX_Timer.Play();

                Female_Host.Set_MoveIn();
                Female_Host.Parts.MoveX_Finish = 400;
                Female_Host.Parts.MoveX_Timer.Play();

                Scene_Timer.Set_Limit(new TimeSpan(0, 0, 0, 2, 0));
                Scene_Timer.Resume();
            }

            if (Scene_Timer.Get_Time() == new TimeSpan(0, 0, 0, 2, 0))
            {
                Round.MoveY_Timer.Play();

                Scene_Timer.Set_Limit(new TimeSpan(0, 0, 0, 2, 500));
                Scene_Timer.Resume();
            }

            if (Scene_Timer.Get_Time() == new TimeSpan(0, 0, 0, 2, 500))
            {
                Main_Selector.Body.PopIn_Timer.Play();

                Scene_Timer.Set_Limit(new TimeSpan(0, 0, 0, 3, 0));
                Scene_Timer.Resume();
            }

            if (Scene_Timer.Get_Time() == new TimeSpan(0, 0, 0, 3, 0))
            {
                Descriptions.PopIn_Timer.Play();

                Scene_Timer.Set_Limit(new TimeSpan(0, 0, 0, 3, 500));
                Scene_Timer.Resume();
            }

            if (Scene_Timer.Get_Time() == new TimeSpan(0, 0, 0, 3, 500))
            {
                Help.PopIn_Timer.Play();

                Scene_Timer.Set_Limit(new TimeSpan(0, 0, 0, 4, 000));
                Scene_Timer.Resume();
            }

            // Advanced every frame, so each animation runs once its timer has been played.
            Male_Host.Parts.Move_X();

            Female_Host.Parts.Move_X();

            Help.Pop_In();

            Main_Selector.Body.Pop_In();

            Descriptions.Pop_In();

            Round.Move_Y();

            if (Scene_Timer.Get_Time() == new TimeSpan(0, 0, 0, 4, 000))
            {
                Entered = true;
            }

            base.Enter();
        }

        public override void Run()
        {
            if (Init)
            {
                Host_Cue.Set_Random_SpokeLast();

                Voice_Timer.Play();

                Init = false;
            }

            // Each time the timer is back at zero, a host says the next pause line and the next
            // wait is set to a whole number of seconds drawn by Get_RandomNum(6, 10).
            if (Voice_Timer.Get_Time() == TimeSpan.Zero)
            {
                Host_Cue.Say_Next(this, Settings.VoiceLevel, HostScript.Line.Pause);
                Voice_Timer.Set_Limit(new TimeSpan(0, 0, 0, GameFrame.Tool.Get_RandomNum(6, 10), 0));
                Voice_Timer.Play();
            }

            base.Run();
        }

        public override void Exit()
        {
            if (Init)
            {
                Init = false;
            }

            // No exit animation: leaving completes on the first call.
            Exited = true;

            base.Exit();
        }

        public override void Controller_Input()
        {
            // Up and down go through the selector, which ignores them while an entry is still
            // sliding or while its list's own delay runs.
            if (Controller_in_Use.DPadUp_Down() || Controller_in_Use.LeftThumbstickUp_Down())
            {
                Main_Selector.Move_Minus();
            }

            if (Controller_in_Use.DPadDown_Down() || Controller_in_Use.LeftThumbstickDown_Down())
            {
                Main_Selector.Move_Plus();
            }

            // A and B are read only while Delay_Timer is at zero, and each press starts the timer
            // again.
            if (Delay_Timer.Get_Time() == TimeSpan.Zero)
            {
                if (Controller_in_Use.A_Down())
                {
                    // Acts on CurrentSelection: 0 to 3 fade to Options, Tutorial, Ratings and the
                    // main menu, and 4 starts the purchase without leaving the menu.
                    switch (Main_Selector.Selection_List.CurrentSelection)
                    {
                        case 0:
                            Fade_to_GameMode(GameScene.GameModes.Options);
                            break;
                        case 1:
                            Fade_to_GameMode(GameScene.GameModes.Tutorial);
                            break;
                        case 2:
                            Fade_to_GameMode(GameScene.GameModes.Ratings);
                            break;
                        case 3:
                            Fade_to_GameMode(GameScene.GameModes.Main);
                            break;
                        case 4:
                            MainGameScene.Purchase_Game();
                            break;
                    }

                    Delay_Timer.Play();

                    Sound_Pop1.Play(Settings.EffectLevel);
                }

                if (Controller_in_Use.B_Down())
                {
                    // B resumes whichever of the three play modes the game show's state names; in
                    // any other state no fade starts, though the delay and the sound still play.
                    if (MainGameScene.Game_Show.GameShow_State == GameShow.GameShowState.CandidateSelect)
                    {
                        Fade_to_GameMode(GameScene.GameModes.CandidateSelect);
                    }

                    if (MainGameScene.Game_Show.GameShow_State == GameShow.GameShowState.Candidate)
                    {
                        Fade_to_GameMode(GameScene.GameModes.Candidate);
                    }

                    if (MainGameScene.Game_Show.GameShow_State == GameShow.GameShowState.Contestant)
                    {
                        Fade_to_GameMode(GameScene.GameModes.Contestant);
                    }

                    Delay_Timer.Play();

                    Sound_Pop2.Play(Settings.EffectLevel);
                }
            }
        }

        public override void Trial_Mode()
        {
            // Changes the Buy entry only once Guide reports that the game is not in trial mode.
            if (Guide.IsTrialMode == false)
            {
                BuyGame_Text.Set_Text("Bought");
                // Replaces the texture of the description's first image.
                BuyGame_Description.Img.Images[0].Txtr = GameBought_ThankYou;
                base.Trial_Mode();
            }
        }
    }
}
