/*
 * Options screen that edits the shared MainGameScene.Options_Settings values in place: voice,
 * effect and music levels, screen position, overscan, and a six-page credits viewer. Load builds a
 * column of six entries and moves the selector's attached icons and descriptions onto separate
 * left and right panels. Enter then plays the pieces in on one staged Scene_Timer. Each Run frame
 * sends left/right input to the current entry by its index, advances any credits page swap and
 * retunes the repeat interval. Delay_Timer2 spaces value steps, Credits_Timer sequences page
 * swaps, and Controller_Input handles selector motion plus the save, load, reset and back buttons.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using GameFrame;
using ThePerfectMatch.Scenes;
using GameNs = GameFrame.Nodes;
using ElementNs = GameFrame.Nodes.Elements;
using GuiNs = ThePerfectMatch.Objects;

namespace ThePerfectMatch.Menus
{
    class OptionsMenu : Menu
    {
        public OptionsMenu(SceneManager scene_manager, string name)
            : base(scene_manager, name)
        {

        }

        #region Variables

        // Components
        GuiNs.GuiAction Header;
        ElementNs.Text Header_Text;
        GuiNs.GuiAction Help;
        GuiNs.GuiAction GoldStar;
        ElementNs.Image Overscan_Gauge;
        ElementNs.Image ScreenAdjust_Gauge;
        ElementNs.Text ScreenAdjust_Gauge_Text;
        /// <summary>
        /// Groups the screen-position gauge image and its X/Y readout, so both hang under the
        /// screen-adjust description as one child.
        /// </summary>
        GameNs.Frame ScreenAdjust_Gauge_Frame = new GameFrame.Nodes.Frame();

        GuiNs.GuiAction Icons;
        GuiNs.GuiAction Descriptions;
        /// <summary>
        /// Icon_Frame and Description_Frame are filled in Load with nodes taken from the selector,
        /// then wrapped by Icons and Descriptions.
        /// </summary>
        GameNs.Frame Icon_Frame = new GameFrame.Nodes.Frame();
        GameNs.Frame Description_Frame = new GameFrame.Nodes.Frame();

        GuiNs.GuiAction Voices;
        GuiNs.GuiAction Voices_Icon, Voices_Description;
        ElementNs.Text Voices_Text;

        GuiNs.GuiAction Effects;
        GuiNs.GuiAction Effects_Icon, Effects_Description;
        ElementNs.Text Effects_Text;

        GuiNs.GuiAction Music;
        GuiNs.GuiAction Music_Icon, Music_Description;
        ElementNs.Text Music_Text;

        GuiNs.GuiAction ScreenAdjust;
        GuiNs.GuiAction ScreenAdjust_Icon, ScreenAdjust_Description;
        ElementNs.Text ScreenAdjust_Text;

        GuiNs.GuiAction Overscan;
        GuiNs.GuiAction Overscan_Icon, Overscan_Description;
        ElementNs.Text Overscan_Text;

        GuiNs.GuiAction Credits;
        GuiNs.GuiAction Credits_Icon, Credits_Pages, Credits_Description;
        ElementNs.Text Credits_Text;
        /// <summary>
        /// Six page textures indexed by Credits_Page. Update_Credits copies the chosen one into
        /// Credits_List_Gui's first image.
        /// </summary>
        Texture2D[] Credits_List;
        GuiNs.GuiAction Credits_List_Gui;

        /// <summary>
        /// Index into Credits_List, kept in 0..5 by the wrapping in Change_Credits_Page. It starts
        /// at 0 to match the Page1 texture that Credits_List_Gui is created with.
        /// </summary>
        int Credits_Page = 0;

        // Timer
        Timer Scene_Timer;
        Timer Credits_Timer;
        Timer Delay_Timer2;

        // Interval
        Timer DelayLimit_Timer;
        /// <summary>
        /// Base seconds between held-direction steps. Run divides it by four after a long enough
        /// hold, so 0.25 becomes 0.0625.
        /// </summary>
        float Delay_Limit = 0.25f;
        enum PressingDirection
        {
            Nothing,
            Left,
            Right,
            Up,
            Down,
        }
        /// <summary>
        /// Direction of the last value change; Run checks whether that same input is still held to
        /// keep the hold count running. Up and Down come only from the right stick, because D-pad
        /// and left-stick up/down move the selector instead.
        /// </summary>
        PressingDirection Pressing_Dir;

        // Selection
        GuiNs.Selection Voice_Selection;
        GuiNs.Selection Effects_Selection;
        GuiNs.Selection Music_Selection;
        GuiNs.Selection Overscan_Selection;
        GuiNs.Selection ScreenAdjust_Selection;
        GuiNs.Selection Credits_Selection;
        GuiNs.Selectables Options_Selections;
        GuiNs.Selector Options_Selector;
        #endregion

        #region Methods

        #region Screen Methods
        /// <summary>
        /// Header at the top, the six entries in a column in the middle, the current entry's icon
        /// (over the gold star) on the left and its description on the right, help at the bottom.
        /// </summary>
        public override void Load()
        {
            base.Load();

            Header_Text = Create_Text("Options");
            // Offsets the text inside the header frame. The header itself slides on Y from -200 to
            // 0 over half a second once Enter starts it at 3.5s.
            Header_Text.Body.Pos = new Vector3(-66, -16, 0);
            Header = new GuiNs.GuiAction(Settings, this, Scene_Layer, Header_Text.Body);
            Header.General_Frame.Pos = new Vector3(640, 50, 0);
            Header.MoveY_Start = -200;
            Header.MoveY_Finish = 0;
            Header.MoveY_Timer.Set_Limit(TimeSpan.FromSeconds(0.5));

            // Shares the position (220, 330) later given to Icons. It pops in at 2.5s, half a
            // second before the icons.
            GoldStar = Create_Gui(Scene_Layer, "Game/Menus/Gold_Star", 220, 330);
            GoldStar.PopIn_Timer.Set_Limit(TimeSpan.FromSeconds(0.5));

            // Entries show their value in their title.
            Voice_Selection = Create_Selection("Voices: " + ((int)(MainGameScene.Options_Settings.VoiceLevel * 100)) + "%",
                "Game/Menus/Options/Desc_Voices", out Voices, out Voices_Text, out Voices_Description);
            Effects_Selection = Create_Selection("Effects: " + ((int)(MainGameScene.Options_Settings.EffectLevel * 100)) + "%",
                "Game/Menus/Options/Desc_Effects", out Effects, out Effects_Text, out Effects_Description);
            Music_Selection = Create_Selection("Music: " + ((int)(MainGameScene.Options_Settings.MusicLevel * 100)) + "%",
                "Game/Menus/Options/Desc_Music", out Music, out Music_Text, out Music_Description);
            ScreenAdjust_Selection = Create_Selection("Screen Adjust",
                "Game/Menus/Options/Desc_ScreenAdjust", out ScreenAdjust, out ScreenAdjust_Text, out ScreenAdjust_Description);
            Overscan_Selection = Create_Selection("Overscan: " + ((int)(MainGameScene.Options_Settings.OverscanAmount * 100)) + "%",
                "Game/Menus/Options/Desc_Overscan", out Overscan, out Overscan_Text, out Overscan_Description);
            Credits_Selection = Create_Selection("Credits",
                "Game/Menus/Options/Desc_Credits", out Credits, out Credits_Text, out Credits_Description);

            // Gauges sit under their entry's description.
            ScreenAdjust_Gauge = new ElementNs.Image(Load_Texture2D("Game/Menus/Options/ScreenAdjust_Gauge"));
            ScreenAdjust_Gauge.Pos_Cntr = new Vector3(.5f, .5f, 0);
            ScreenAdjust_Gauge_Frame.Add_Image(ScreenAdjust_Gauge);
            ScreenAdjust_Gauge_Text = Create_Text("X: " + ((int)(MainGameScene.Options_Settings.Positioning_X * 100)) +
                "%/" + "Y: " + ((int)(MainGameScene.Options_Settings.Positioning_Y * 100)) + "%");
            ScreenAdjust_Gauge_Text.Body.Pos = new Vector3(-48, -32, 1);
            ScreenAdjust_Gauge_Frame.Add_Frame(ScreenAdjust_Gauge_Text.Body);
            // The offset (0, 130) puts the gauge 130 below the description's origin, the same
            // offset the overscan gauge and credits pages use.
            ScreenAdjust_Gauge_Frame.Pos = new Vector3(0, 130, 0);
            // Because it is parented to the description image, the gauge pops in and out with that
            // description.
            ScreenAdjust_Description.Img.Add_Frame(ScreenAdjust_Gauge_Frame);

            Overscan_Gauge = new ElementNs.Image(Load_Texture2D("Game/Menus/Options/Overscan_Gauge"));
            Overscan_Gauge.Pos_Cntr = new Vector3(.5f, .5f, 0);
            Overscan_Gauge.Pos = new Vector3(0, 130, 0);
            Overscan_Description.Img.Add_Image(Overscan_Gauge);

            // Credits pages show under the credits description; Update_Credits swaps the page.
            Credits_List = new Texture2D[6];
            // The files are numbered from 1, so index i loads Page(i+1): indices 0..5 hold pages
            // 1..6.
            for (int i = 0; i < Credits_List.Length; i++)
            {
                Credits_List[i] = Load_Texture2D("Game/Menus/Options/Desc_Credits_Page" + (i + 1));
            }
            // Created with no layer, so it draws only through Credits_Pages_Frame. Its 0.2s out
            // and 0.4s in timers add up to the 0.6s cycle Update_Credits runs on Credits_Timer.
            // The 0.25s loop below does not touch them, because only Credits_Pages is attached
            // content.
            Credits_List_Gui = Create_Gui(null, "Game/Menus/Options/Desc_Credits_Page1", 0, 0);
            Credits_List_Gui.PopOut_Timer.Set_Limit(TimeSpan.FromSeconds(0.2f));
            Credits_List_Gui.PopIn_Timer.Set_Limit(TimeSpan.FromSeconds(0.4f));
            GameNs.Frame Credits_Pages_Frame = new GameFrame.Nodes.Frame();
            Credits_Pages_Frame.Add_Frame(Credits_List_Gui.General_Frame);
            // Wrapping the page lets it be attached to the credits selection like the icons. It
            // sits at (0, 130) under the description.
            Credits_Pages = new GuiNs.GuiAction(Settings, this, Credits_Pages_Frame);
            Credits_Pages.General_Frame.Pos = new Vector3(0, 130, 0);
            Credits_Selection.Add_Content(Credits_Pages);

            // Icons are first attached to their selections so the selector pops them with the
            // entry. Further down they are moved to Icon_Frame.
            Voices_Icon = Create_Gui(null, "Game/Menus/Options/Icon_Voices", 0, 0);
            Effects_Icon = Create_Gui(null, "Game/Menus/Options/Icon_Effects", 0, 0);
            Music_Icon = Create_Gui(null, "Game/Menus/Options/Icon_Music", 0, 0);
            ScreenAdjust_Icon = Create_Gui(null, "Game/Menus/Options/Icon_ScreenAdjust", 0, 0);
            Overscan_Icon = Create_Gui(null, "Game/Menus/Options/Icon_Overscan", 0, 0);
            Credits_Icon = Create_Gui(null, "Game/Menus/Options/Icon_Credits", 0, 0);
            Voice_Selection.Add_Content(Voices_Icon);
            Effects_Selection.Add_Content(Effects_Icon);
            Music_Selection.Add_Content(Music_Icon);
            ScreenAdjust_Selection.Add_Content(ScreenAdjust_Icon);
            Overscan_Selection.Add_Content(Overscan_Icon);
            Credits_Selection.Add_Content(Credits_Icon);

            // This array order fixes the index Run switches on: 0 voices, 1 effects, 2 music, 3
            // screen adjust, 4 overscan, 5 credits. Reordering it without changing the switch
            // sends input to the wrong setting.
            Options_Selections = new GuiNs.Selectables(this, new GuiNs.Selection[] { Voice_Selection, Effects_Selection, Music_Selection,
                ScreenAdjust_Selection, Overscan_Selection, Credits_Selection });
            Options_Selector = new GuiNs.Selector(Settings, this, Scene_Layer, Options_Selections);
            // A column: up and down step through the entries; it slides in from the left.
            Options_Selector.Set_X_Path(new GuidedPoint[] { new GuidedPoint(0, 0, 0, 0), new GuidedPoint(0, 100, 0, 0) });
            Options_Selector.Set_Y_Path(new GuidedPoint[] { new GuidedPoint(-150, 0, 0, 0), new GuidedPoint(150, 100, 0, 0) });
            // The column slides in on X from 800 left of (440, 314) over half a second once Enter
            // starts it at 2s.
            Options_Selector.Body.General_Frame.Pos = new Vector3(440, 314, 0);
            Options_Selector.Body.MoveX_Start = -800;
            Options_Selector.Body.MoveX_Finish = 0;
            Options_Selector.Body.MoveX_Timer.Set_Limit(TimeSpan.FromSeconds(0.5));

            // Runs after every Add_Content call, so the icons and the credits pages all get the
            // 0.25s pops. Content attached after this loop would keep its own timings.
            foreach (GuiNs.Selection selection in Options_Selections.Selections)
            {
                foreach (GuiNs.GuiAction content in selection.AttachedContent)
                {
                    content.PopIn_Timer.Set_Limit(TimeSpan.FromSeconds(0.25));
                    content.PopOut_Timer.Set_Limit(TimeSpan.FromSeconds(0.25));
                }
            }

            // Descriptions pop in on their own panel on the right, icons on theirs on the left.
            Options_Selector.Body_Frame.Remove_Frame(Options_Selector.Attachments_Frame);
            Description_Frame.Add_Frame(Options_Selector.Attachments_Frame);
            foreach (GuiNs.GuiAction icon in new GuiNs.GuiAction[] { Voices_Icon, Effects_Icon, Music_Icon, ScreenAdjust_Icon, Overscan_Icon, Credits_Icon })
            {
                Options_Selector.Attachments_Frame.Remove_Frame(icon.General_Frame);
                Icon_Frame.Add_Frame(icon.General_Frame);
            }
            // Icons and Descriptions both pop in together at 3s in Enter.
            Icons = new GuiNs.GuiAction(Settings, this, Scene_Layer, Icon_Frame);
            Icons.General_Frame.Pos = new Vector3(220, 330, 0);
            Icons.PopIn_Timer.Set_Limit(TimeSpan.FromSeconds(0.5));
            Descriptions = new GuiNs.GuiAction(Settings, this, Scene_Layer, Description_Frame);
            Descriptions.General_Frame.Pos = new Vector3(960, 280, 0);
            Descriptions.PopIn_Timer.Set_Limit(TimeSpan.FromSeconds(0.5));

            Help = Create_Gui(Scene_Layer, "Game/Menus/Options/Help_Options", 640, 660);
            Help.PopIn_Timer.Set_Limit(TimeSpan.FromSeconds(0.5));

            // One clock drives the whole entry sequence. It first holds at 2s, and Enter raises
            // its limit by half a second at each stage.
            Scene_Timer = new Timer(Time_Manager);
            Scene_Timer.Set_Limit(TimeSpan.FromSeconds(2));
            Scene_Timer.OnLimitReach = LimitAction.Hold;

            // Holds at each limit Change_Credits_Page and Update_Credits set; idle at zero.
            Credits_Timer = new Timer(Time_Manager);
            Credits_Timer.Set_Limit(TimeSpan.FromSeconds(0));
            Credits_Timer.OnLimitReach = LimitAction.Hold;

            // Spaces out the steps of a held direction; back at zero at its limit.
            Delay_Timer2 = new Timer(Time_Manager);
            Delay_Timer2.Set_Limit(TimeSpan.FromSeconds(Delay_Limit));
            Delay_Timer2.OnLimitReach = LimitAction.No_Action;

            // How long one direction has been held (see Run).
            DelayLimit_Timer = new Timer(Time_Manager);
            // Run compares the held time against this one-second limit to choose the fast step.
            DelayLimit_Timer.Set_Limit(TimeSpan.FromSeconds(1));
            DelayLimit_Timer.OnLimitReach = LimitAction.Hold;
        }

        public override void Update()               // Update
        {
            base.Update();
        }

        public override void Enter()          // Enter Intro, Scene Layer as Parent/Update  
        {
            if (Init == true)
            {
                // The layer is switched on here, so nothing built in Load draws before Enter
                // begins.
                Scene_Layer.IsActive = true;
                Scene_Timer.Play();

                Init = false;
            }

            // Each stage fires when Scene_Timer sits exactly on its limit, which the Hold setting
            // keeps it on. The stage starts an animation, sets the next limit half a second later
            // and resumes. Order: selector 2s, gold star 2.5s, icons and descriptions 3s, header
            // 3.5s, help 4s, done 4.5s.
            if (Scene_Timer.Get_Time() == TimeSpan.FromSeconds(2))
            {
                Options_Selector.Body.MoveX_Timer.Play();
                Scene_Timer.Set_Limit(TimeSpan.FromSeconds(2.5));
                Scene_Timer.Resume();
            }
            if (Scene_Timer.Get_Time() == TimeSpan.FromSeconds(2.5))
            {
                GoldStar.PopIn_Timer.Play();
                Scene_Timer.Set_Limit(TimeSpan.FromSeconds(3));
                Scene_Timer.Resume();
            }
            if (Scene_Timer.Get_Time() == TimeSpan.FromSeconds(3))
            {
                Icons.PopIn_Timer.Play();
                Descriptions.PopIn_Timer.Play();
                Scene_Timer.Set_Limit(TimeSpan.FromSeconds(3.5));
                Scene_Timer.Resume();
            }
            if (Scene_Timer.Get_Time() == TimeSpan.FromSeconds(3.5))
            {
                Header.MoveY_Timer.Play();
                Scene_Timer.Set_Limit(TimeSpan.FromSeconds(4));
                Scene_Timer.Resume();
            }
            if (Scene_Timer.Get_Time() == TimeSpan.FromSeconds(4))
            {
                Help.PopIn_Timer.Play();
                Scene_Timer.Set_Limit(TimeSpan.FromSeconds(4.5));
                Scene_Timer.Resume();
            }

            // These calls must run every frame to advance the animations whose timers the stages
            // above started.
            Header.Move_Y();
            Help.Pop_In();
            GoldStar.Pop_In();
            Options_Selector.Body.Move_X();
            Icons.Pop_In();
            Descriptions.Pop_In();

            
            // At 4.5s the timer holds, so Entered is set on that frame and on every later one.
            if (Scene_Timer.Get_Time() == TimeSpan.FromSeconds(4.5))
            {
                Entered = true;                        // Enter has finished.
            }
            base.Enter();
        }

        /// <summary>
        /// Left and right change the current entry's value (the right stick moves the screen
        /// position), and the credits page swap runs every frame.
        /// </summary>
        public override void Run()                  // Run
        {
            if (Init == true)
            {
                Init = false;
            }

            // Only the current entry receives left/right. Case 3 reads both axes of the right
            // stick instead of the D-pad and left stick.
            switch (Options_Selector.Selection_List.CurrentSelection)
            {
                case 0:
                    Change_Selection_Data(Voices_Text, "Voices: ", ref MainGameScene.Options_Settings.VoiceLevel);
                    break;
                case 1:
                    Change_Selection_Data(Effects_Text, "Effects: ", ref MainGameScene.Options_Settings.EffectLevel);
                    break;
                case 2:
                    Change_Selection_Data(Music_Text, "Music: ", ref MainGameScene.Options_Settings.MusicLevel);
                    break;
                case 3:
                    Change_PositioningX_Data();
                    Change_PositioningY_Data();
                    break;
                case 4:
                    Change_Selection_Data(Overscan_Text, "Overscan: ", ref MainGameScene.Options_Settings.OverscanAmount);
                    break;
                case 5:
                    Change_Credits_Page();
                    break;
            }

            // Runs every frame whatever the entry, so a swap begun on credits still finishes if
            // the selector moves away mid-swap.
            Update_Credits();

            // INTERVAL
            // A held direction steps every Delay_Limit seconds; once DelayLimit_Timer has seen it
            // held for its full second, four times as often. Letting go, or any input that stops
            // DelayLimit_Timer, starts the count again.
            bool Holding = false;
            switch (Pressing_Dir)
            {
                case PressingDirection.Left:
                    Holding = Controller_in_Use.DPadLeft_Down() || Controller_in_Use.LeftThumbstickLeft_Down() ||
                        Controller_in_Use.RightThumbstickLeft_Down();
                    break;
                case PressingDirection.Right:
                    Holding = Controller_in_Use.DPadRight_Down() || Controller_in_Use.LeftThumbstickRight_Down() ||
                        Controller_in_Use.RightThumbstickRight_Down();
                    break;
                case PressingDirection.Up:
                    Holding = Controller_in_Use.RightThumbstickUp_Down();
                    break;
                case PressingDirection.Down:
                    Holding = Controller_in_Use.RightThumbstickDown_Down();
                    break;
            }
            // Releasing clears Pressing_Dir, so holding only counts again after a Change_ method
            // records a new step.
            if (Holding == false)
            {
                Pressing_Dir = PressingDirection.Nothing;
                DelayLimit_Timer.Stop();
            }
            else if (DelayLimit_Timer.IsActive == false && DelayLimit_Timer.Get_Time() == TimeSpan.FromSeconds(0))
            {
                // It starts only from zero, so a running or held counter is not restarted each
                // frame.
                DelayLimit_Timer.Play();
            }

            // Worked example: after a full second held, steps come every 0.0625s (16 a second)
            // instead of every 0.25s (4 a second). The limit is rewritten every frame, so letting
            // go returns to 0.25s at once.
            if (DelayLimit_Timer.Get_Time() == DelayLimit_Timer.Get_Limit())
                Delay_Timer2.Set_Limit(TimeSpan.FromSeconds(Delay_Limit / 4));
            else
                Delay_Timer2.Set_Limit(TimeSpan.FromSeconds(Delay_Limit));

            base.Run();
        }

        public override void Exit()         // Sent to SceneManager: Exit has finished.
        {
            if (Init == true)
            {
                Init = false;
            }
          
            // Exit finishes on its first frame; no exit animation runs.
            Exited = true;
            base.Exit();
        }
        #endregion

        public override void Controller_Input()     // Controller Input
        {
            // SELECTOR MOTION

            if (Controller_in_Use.DPadUp_Down() ||
                Controller_in_Use.LeftThumbstickUp_Down())
            {
                // Selector motion is not gated by Delay_Timer, unlike the buttons below. Stopping
                // DelayLimit_Timer on an entry change drops the fast repeat, so a direction held
                // into the new entry starts at 0.25s again.
                Options_Selector.Move_Minus();

                DelayLimit_Timer.Stop();
            }
            if (Controller_in_Use.DPadDown_Down() ||
                Controller_in_Use.LeftThumbstickDown_Down())
            {
                Options_Selector.Move_Plus();

                DelayLimit_Timer.Stop();
            }


            // Delay_Timer gates all four buttons. Each button plays it, so the buttons stay
            // blocked until it is back at zero.
            if (Delay_Timer.Get_Time() == TimeSpan.FromSeconds(0))
            {
                // MENU SELECTING

                if (Controller_in_Use.A_Down())
                {
                    // The whole Options_Settings object is saved under the "Settings" name in
                    // "Saved Data" (a rated show leaves "Ratings" selected). X loads from there.
                    Storage_Manager.Set_Container("Saved Data");
                    // The object is saved with its runtime type, and the load below reads it back
                    // with that same type.
                    Storage_Manager.Save(MainGameScene.Options_Settings, MainGameScene.Options_Settings.GetType(),
                        "Settings");

                    DelayLimit_Timer.Stop();
                    Delay_Timer.Play();

                    Sound_Pop1.Play(Settings.EffectLevel);
                }

                if (Controller_in_Use.X_Down())
                {
                    Storage_Manager.Set_Container("Saved Data");
                    // With no saved file, the values stay as they are and only the dud sound
                    // plays. Delay_Timer is played either way.
                    if (Storage_Manager.File_Exists("Settings") == true)
                    {
                        OptionsData Data = (OptionsData)Storage_Manager.Load(MainGameScene.Options_Settings.GetType(),
                             "Settings");

                        // The six stored fields are copied one by one into the live object instead
                        // of replacing it. Any other reference to Options_Settings therefore sees
                        // the loaded values.
                        MainGameScene.Options_Settings.VoiceLevel = Data.VoiceLevel;
                        MainGameScene.Options_Settings.EffectLevel = Data.EffectLevel;
                        MainGameScene.Options_Settings.MusicLevel = Data.MusicLevel;
                        MainGameScene.Options_Settings.OverscanAmount = Data.OverscanAmount;
                        MainGameScene.Options_Settings.Positioning_X = Data.Positioning_X;
                        MainGameScene.Options_Settings.Positioning_Y = Data.Positioning_Y;

                        // Labels are rewritten only when a value changes, so each loaded value
                        // needs its label refreshed here. Screen adjust has no value in its title;
                        // its readout is the gauge text.
                        Voices_Text.Set_Text("Voices: " + ((int)(MainGameScene.Options_Settings.VoiceLevel * 100)) + "%");
                        Effects_Text.Set_Text("Effects: " + ((int)(MainGameScene.Options_Settings.EffectLevel * 100)) + "%");
                        Music_Text.Set_Text("Music: " + ((int)(MainGameScene.Options_Settings.MusicLevel * 100)) + "%");

                        Overscan_Text.Set_Text("Overscan: " + ((int)(MainGameScene.Options_Settings.OverscanAmount * 100)) + "%");

                        ScreenAdjust_Gauge_Text.Set_Text("X: " + ((int)(MainGameScene.Options_Settings.Positioning_X * 100)) +
                            "%/" + "Y: " + ((int)(MainGameScene.Options_Settings.Positioning_Y * 100)) + "%");
                        Sound_Pop1.Play(Settings.EffectLevel);
                    }
                    else
                    {
                        Sound_Dud.Play(Settings.EffectLevel);
                    }
                    DelayLimit_Timer.Stop();
                    Delay_Timer.Play();
                }

                if (Controller_in_Use.Y_Down())
                {
                    MainGameScene.Reset_Settings_to_Default();
                    // Labels are refreshed after the reset for the same reason as after a load.
                    Voices_Text.Set_Text("Voices: " + ((int)(MainGameScene.Options_Settings.VoiceLevel * 100)) + "%");
                    Effects_Text.Set_Text("Effects: " + ((int)(MainGameScene.Options_Settings.EffectLevel * 100)) + "%");
                    Music_Text.Set_Text("Music: " + ((int)(MainGameScene.Options_Settings.MusicLevel * 100)) + "%");

                    Overscan_Text.Set_Text("Overscan: " + ((int)(MainGameScene.Options_Settings.OverscanAmount * 100)) + "%");

                    ScreenAdjust_Gauge_Text.Set_Text("X: " + ((int)(MainGameScene.Options_Settings.Positioning_X * 100)) +
                         "%/" + "Y: " + ((int)(MainGameScene.Options_Settings.Positioning_Y * 100)) + "%");

                    DelayLimit_Timer.Stop();
                    Delay_Timer.Play();

                    Sound_Pop1.Play(Settings.EffectLevel);
                }

                // BACK OUT
                if (Controller_in_Use.B_Down())
                {
                    // Returns to the pause screen during a show and to the main menu otherwise.
                    if (MainGameScene.InGameShow == true)
                    {
                        Fade_to_GameMode(GameScene.GameModes.Pause);
                    }
                    else
                    {
                        Fade_to_GameMode(GameScene.GameModes.Main);
                    }

                    DelayLimit_Timer.Stop();
                    Delay_Timer.Play();

                    Sound_Pop2.Play(Settings.EffectLevel);
                }
            }
        }

        public void Change_PositioningX_Data()
        {
            // Moves Positioning_X in 0.01 steps within 0..1 using the right stick only. Steps are
            // skipped while Delay_Timer2 runs, and each change plays it to space out the next
            // step.
            if (Delay_Timer2.Get_Time() == TimeSpan.FromSeconds(0))
            {
                if (Controller_in_Use.RightThumbstickLeft_Down())
                {
                    // At exactly 0 a left press does nothing: no sound and no Pressing_Dir change.
                    // Worked example: 0.005 minus 0.01 gives -0.005, which is clamped to 0 and
                    // shown as X: 0%.
                    if (MainGameScene.Options_Settings.Positioning_X != 0)
                    {
                        Pressing_Dir = PressingDirection.Left;

                        MainGameScene.Options_Settings.Positioning_X -= 0.01f;

                        if (MainGameScene.Options_Settings.Positioning_X < 0)
                            MainGameScene.Options_Settings.Positioning_X = 0;

                        ScreenAdjust_Gauge_Text.Set_Text("X: " + ((int)(MainGameScene.Options_Settings.Positioning_X * 100)) +
                            "%/" + "Y: " + ((int)(MainGameScene.Options_Settings.Positioning_Y * 100)) + "%");

                        Delay_Timer2.Play();
                        Sound_Click1.Play(Settings.EffectLevel);
                    }
                }
                if (Controller_in_Use.RightThumbstickRight_Down())
                {
                    // Mirror of the left case: the value rises to at most 1, and a press at
                    // exactly 1 is ignored.
                    if (MainGameScene.Options_Settings.Positioning_X != 1)
                    {
                        Pressing_Dir = PressingDirection.Right;

                        MainGameScene.Options_Settings.Positioning_X += 0.01f;

                        if (MainGameScene.Options_Settings.Positioning_X > 1)
                            MainGameScene.Options_Settings.Positioning_X = 1;

                        ScreenAdjust_Gauge_Text.Set_Text("X: " + ((int)(MainGameScene.Options_Settings.Positioning_X * 100)) +
                             "%/" + "Y: " + ((int)(MainGameScene.Options_Settings.Positioning_Y * 100)) + "%");

                        Delay_Timer2.Play();
                        Sound_Click2.Play(Settings.EffectLevel);
                    }
                }
            }

        }

        public void Change_PositioningY_Data()
        {
            if (Delay_Timer2.Get_Time() == TimeSpan.FromSeconds(0))
            {
                // Stick up lowers Positioning_Y and stick down raises it, with the same 0..1 clamp
                // and pacing as X.
                if (Controller_in_Use.RightThumbstickUp_Down())
                {
                    if (MainGameScene.Options_Settings.Positioning_Y != 0)
                    {
                        Pressing_Dir = PressingDirection.Up;
                        MainGameScene.Options_Settings.Positioning_Y -= 0.01f;

                        if (MainGameScene.Options_Settings.Positioning_Y < 0)
                            MainGameScene.Options_Settings.Positioning_Y = 0;

                        ScreenAdjust_Gauge_Text.Set_Text("X: " + ((int)(MainGameScene.Options_Settings.Positioning_X * 100)) +
                            "%/" + "Y: " + ((int)(MainGameScene.Options_Settings.Positioning_Y * 100)) + "%");

                        Delay_Timer2.Play();
                        Sound_Click1.Play(Settings.EffectLevel);
                    }
                }
                if (Controller_in_Use.RightThumbstickDown_Down())
                {
                    if (MainGameScene.Options_Settings.Positioning_Y != 1)
                    {
                        Pressing_Dir = PressingDirection.Down;
                        MainGameScene.Options_Settings.Positioning_Y += 0.01f;

                        if (MainGameScene.Options_Settings.Positioning_Y > 1)
                            MainGameScene.Options_Settings.Positioning_Y = 1;

                        ScreenAdjust_Gauge_Text.Set_Text("X: " + ((int)(MainGameScene.Options_Settings.Positioning_X * 100)) +
                             "%/" + "Y: " + ((int)(MainGameScene.Options_Settings.Positioning_Y * 100)) + "%");

                        Delay_Timer2.Play();
                        Sound_Click2.Play(Settings.EffectLevel);
                    }
                }
            }
        }

        public void Change_Selection_Data(ElementNs.Text option, string name, ref float data)
        {
            // Works on any level through ref, so each step lands directly in the Options_Settings
            // field that Run passed in. The label is rebuilt from name and the new value.
            if (Delay_Timer2.Get_Time() == TimeSpan.FromSeconds(0))
            {
                if (Controller_in_Use.DPadLeft_Down() ||
                    Controller_in_Use.LeftThumbstickLeft_Down())
                {
                    // At exactly 0 the left press is ignored entirely. Otherwise a value such as
                    // 0.004 drops to -0.006 and is clamped to 0.
                    if (data != 0)
                    {
                        Pressing_Dir = PressingDirection.Left;
                        data -= 0.01f;

                        if (data < 0)
                            data = 0;

                        // The (int) cast truncates, so a value of 0.756 shows as 75%, not 76%.
                        option.Set_Text(name + (int)(data * 100) + "%");

                        Delay_Timer2.Play();

                        Sound_Click1.Play(Settings.EffectLevel);
                    }
                }

                if (Controller_in_Use.DPadRight_Down() ||
                    Controller_in_Use.LeftThumbstickRight_Down())
                {
                    // At exactly 1 the right press is ignored. Otherwise 0.995 plus 0.01 is
                    // clamped to 1 and shows 100%.
                    if (data != 1)
                    {
                        Pressing_Dir = PressingDirection.Right;
                        data += 0.01f;

                        if (data > 1)
                            data = 1;

                        option.Set_Text(name + (int)(data * 100) + "%");

                        Delay_Timer2.Play();

                        Sound_Click2.Play(Settings.EffectLevel);
                    }

                }

            }
        }

        

        public void Change_Credits_Page()
        {
            // Turns are blocked while a swap runs (Credits_Timer non-zero), so a held direction
            // turns one page per 0.6s cycle. Delay_Timer2 is never played here.
            if (Delay_Timer2.Get_Time() == TimeSpan.FromSeconds(0) &&
                Credits_Timer.Get_Time() == TimeSpan.FromSeconds(0))
            {
                if (Controller_in_Use.DPadLeft_Down() ||
                    Controller_in_Use.LeftThumbstickLeft_Down())
                {
                    Pressing_Dir = PressingDirection.Left;
                    Credits_Page--;

                    // Wraps: left from index 0 goes to 5, and right from 5 goes to 0.
                    if (Credits_Page < 0)
                        Credits_Page = Credits_List.Length - 1;

                    // Only the index changes now. The page pops out over 0.2s, and Update_Credits
                    // swaps the texture when Credits_Timer reaches that 0.2s limit.
                    Credits_List_Gui.PopOut_Timer.Play();
                    Credits_Timer.Set_Limit(TimeSpan.FromSeconds(0.2f));
                    Credits_Timer.Play();

                    // Resets the hold count on every page turn.
                    DelayLimit_Timer.Stop();
                }

                if (Controller_in_Use.DPadRight_Down() ||
                    Controller_in_Use.LeftThumbstickRight_Down())
                {
                    Pressing_Dir = PressingDirection.Right;
                    Credits_Page++;

                    if (Credits_Page > Credits_List.Length - 1)
                        Credits_Page = 0;

                    Credits_List_Gui.PopOut_Timer.Play();
                    Credits_Timer.Set_Limit(TimeSpan.FromSeconds(0.2f));
                    Credits_Timer.Play();

                    DelayLimit_Timer.Stop();
                }
            }
        }





        public void Update_Credits()
        {
            // Two phases on Credits_Timer. Up to 0.2s the old page pops out; at exactly 0.2s the
            // texture becomes Credits_List[Credits_Page] and the limit moves to 0.6s. The span
            // from 0.2 to 0.6 then pops the new page in over its 0.4s timer. While idle at zero,
            // this branch still calls Pop_Out every frame.
            if (Credits_Timer.Get_Time() <= TimeSpan.FromSeconds(0.20f))
            {
                Credits_List_Gui.Pop_Out();

                if (Credits_Timer.Get_Time() == TimeSpan.FromSeconds(0.20f))
                {
                    // Zeroed so the next swap's pop-out starts from the beginning.
                    Credits_List_Gui.PopOut_Timer.Set_Time(TimeSpan.FromSeconds(0));
                    Credits_List_Gui.PopIn_Timer.Play();


                    // The texture is swapped while the page is popped out, and Credits_Page is
                    // read only here. A turn made mid-swap therefore shows on this swap.
                    Credits_List_Gui.Img.Images[0].Txtr = Credits_List[Credits_Page];

                    Credits_Timer.Set_Limit(TimeSpan.FromSeconds(0.6f));
                    Credits_Timer.Resume();
                }
            }
            else
            {
                Credits_List_Gui.Pop_In();
                if (Credits_Timer.Get_Time() == TimeSpan.FromSeconds(0.6f))
                {
                    // Setting the limit back to 0 returns the timer to idle, where
                    // Change_Credits_Page accepts the next turn.
                    Credits_Timer.Set_Limit(TimeSpan.FromSeconds(0));
                    Credits_Timer.Stop();
                }
            }
        }
        #endregion
    }
}
