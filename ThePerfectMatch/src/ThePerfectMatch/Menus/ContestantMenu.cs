/*
 * Runs the contestant question screen of the game show: the current match maker spends match
 * points asking the contestant yes/no questions about appearance, interests or personality, and
 * the answer slides across the screen. Load builds every panel and hides the topic frames. Enter
 * plays a timed intro driven by Scene_Timer. Run then refreshes the question and interest labels
 * each frame, animates the answer and swaps the info panel's topic once the panel has popped out.
 * Controller_Input edits the shared selection fields (Cat_Num, Pref_Num, Subject_Num,
 * Interest_Num, Info_State) and calls the Ask_Question methods, which charge CurrentCost and set
 * GiveAnswer_State for Show_Answer to display. Input waits while an answer is on screen or the
 * info panel is moving, so each answer finishes before the next question.
 */
using System;
using System.Linq;

using GameFrame;
using GameFrame.Nodes;
using GameFrame.Nodes.Elements;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

using ThePerfectMatch.Objects;
using static ThePerfectMatch.Objects.Appearances;
using static ThePerfectMatch.Objects.Interests;
using ThePerfectMatch.Scenes;

namespace ThePerfectMatch.Menus
{
    /// <summary>
    /// All selection and animation state lives in fields, because Controller_Input, Run,
    /// Set_Question, Set_Interests and Show_Answer hand it to one another across frames rather than
    /// through arguments.
    /// </summary>
    class ContestantMenu : Menu
    {
        /// <summary>
        /// Each panel is a GuiAction wrapped around a text body or frame; its Move and Pop timers
        /// drive the animations that Enter and Run step every frame.
        /// </summary>
        GuiAction Header;
        Text Header_Text;

        GuiAction Name;
        Text Name_Text;

        GuiAction Help;
        Frame Help_Frame;
        Image Help_P1;
        Image Help_P2;

        GuiAction Description;

        GuiAction Answer;
        Image Answered_Yes;
        Image Answered_No;
        Image Answered_Unknown;
        /// <summary>
        /// Set by Answer_Yes, Answer_No and Answer_Unknown. Show_Answer reads it while the answer
        /// panel is out and puts it back to NotAsked once the panel has left, so any other value
        /// means an answer is waiting or showing.
        /// </summary>
        GiveAnswerState GiveAnswer_State = GiveAnswerState.NotAsked;
        /// <summary>
        /// Show_Answer cycles this through Out, MovingIn, In, MovingOut and back to Out;
        /// Controller_Input reads no buttons unless it is Out.
        /// </summary>
        AnswerState Answer_State = AnswerState.Out;
        Frame Answer_Frame = new Frame();

        GuiAction Info;
        Text Cost_Text;
        /// <summary>
        /// Match points charged per question. Load starts it at the appearance cost and Run
        /// reassigns it when the info panel swaps topics. Personality keeps whatever value the
        /// previous topic left behind.
        /// </summary>
        int CurrentCost = 0;
        /// <summary>
        /// Price of one appearance question and of one interest question; Load sets them to 1 and 2
        /// MP.
        /// </summary>
        int Appearance_Cost = 0;
        int Interest_Cost = 0;
        /// <summary>
        /// Controller_Input changes Info_State at once. Run swaps the panel content only when the
        /// pop-out has finished and the two values differ, then copies Info_State here so the swap
        /// happens once per change.
        /// </summary>
        InfoState Previous_Info_State = InfoState.Appearance;
        InfoState Info_State = InfoState.Appearance;

        Participant Contestant;

        GuiAction MatchMakerInfo;
        Text MatchMakerInfo_Text;

        Timer Scene_Timer;
        Timer Answer_Timer;

        Frame Info_Frame = new Frame();

        Frame Appearance_Frame = new Frame();
        Text Appearance_Text;
        Image Appearance_Description;
        Category Appearance_Type = Category.Physique;
        /// <summary>
        /// Cat_Name and Pref_Name line up by index: Pref_Name[c] lists the answers for category c,
        /// and Set_Question joins them, so Cat_Num 3 with Pref_Num 2 gives "Blond Hair?".
        /// </summary>
        String[] Cat_Name = new String[] { "Physique", "Face", "Skin Tone", "Hair", "Eyes" };
        /// <summary>
        /// Ask_Question switches on these label strings, so renaming a label needs its case renamed
        /// too; the order within a row only decides which Pref_Num index maps to which label.
        /// </summary>
        String[][] Pref_Name = new String[][] { 
            new String[] { "Small", "Medium", "Large" }, 
            new String[] { "Thin", "Average", "Full" }, 
            new String[] { "Light", "Dark", "Medium" }, 
            new String[] { "Brown", "Black", "Blond", "Red" }, 
            new String[] { "Brown", "Blue", "Green" } };
        /// <summary>
        /// Starts unlike Cat_Num so the first Set_Question call writes the question text.
        /// </summary>
        int Old_Cat_Num = 1;
        int Cat_Num = 0;
        /// <summary>
        /// Chosen answer index per category; each category keeps its own choice while the player
        /// moves between categories.
        /// </summary>
        int[] Pref_Num = new int[] { 0,0,0,0,0 };
        /// <summary>
        /// Last written Pref_Num per category; the constructor sizes it to match Pref_Num.
        /// </summary>
        int[] Old_Pref_Num;
        /// <summary>
        /// Highest valid Pref_Num per category, one less than the length of the matching Pref_Name
        /// row (3, 3, 3, 4 and 3 labels). Controller_Input wraps past either end, so right from Red
        /// hair gives index 4, which becomes 0 (Brown).
        /// </summary>
        int[] Pref_Num_Limit = new int[] { 2,2,2,3,2 };

        Frame Interests_Frame = new Frame();
        Image Interests_Description;
        /// <summary>
        /// One label per interest slot, showing the enum name of that slot's Interest_Num.
        /// </summary>
        Text[] Interest_Text = new Text[4];
        /// <summary>
        /// Starts unlike Subject_Num so the first Set_Interests call highlights slot 0.
        /// </summary>
        int Old_Subject_Num = 1;
        /// <summary>
        /// Selected interest slot, 0 to 3.
        /// </summary>
        int Subject_Num = 0;
        /// <summary>
        /// Matches the starting subjects in Interest_Num, so a slot's label is only written once
        /// its value changes. The four slots start on four different subjects, as Check_For_Skip
        /// keeps them.
        /// </summary>
        int[] Old_Interest_Num = new int[] { 0, 1, 2, 3 };
        /// <summary>
        /// Subject index in each slot, 0 to 9; the Ask_Question_Atleast and AreAll methods count
        /// how many of these the contestant has.
        /// </summary>
        int[] Interest_Num = new int[] { 0, 1, 2, 3 };

        Frame Personality_Frame = new Frame();
        Text Trait_1;
        Text Trait_2;
        Text Trait_3;
        Text Trait_4;

        public ContestantMenu(SceneManager scene_manager, String name) : base(scene_manager, name)
        {
            // Its zeros match Pref_Num's starting values; the first question is still written
            // because Old_Cat_Num differs from Cat_Num.
            Old_Pref_Num = new int[Pref_Num.Length];
        }

        /// <summary>
        /// The contestant stands on the right with the name below and the header above; on the
        /// left the info panel holds the three topics (only Appearance shows at first) and the
        /// cost, over the description bar. Answers slide across the middle.
        /// </summary>
        public override void Load()
        {
            base.Load();

            // Marks the show as being in the contestant stage for as long as this menu is loaded.
            MainGameScene.Game_Show.GameShow_State = GameShow.GameShowState.Contestant;
            Appearance_Cost = 1;
            Interest_Cost = 2;
            CurrentCost = Appearance_Cost;

            // The contestant belongs to Game_Show; its parts join this scene's layer here and
            // leave it again in On_End_Of_Fade.
            Contestant = MainGameScene.Game_Show.Contestant;
            Contestant.Parts.Add_to_Layer(Scene_Layer);
            Contestant.Parts.General_Frame.Pos = new Vector3(640, 380, 0);
            // The contestant slides horizontally from 1000 to 400 once Enter plays MoveX_Timer;
            // its body stays hidden until that moment.
            Contestant.Set_MoveIn();
            Contestant.Parts.MoveX_Start = 1000;
            Contestant.Parts.MoveX_Finish = 400;
            Contestant.Body.IsActive = false;

            // Info_State is Appearance at load, so the header reads "Preferred Appearance";
            // Controller_Input rewrites it with each topic change.
            Header_Text = Create_Text("Preferred " + Info_State);
            Header_Text.Body.Pos = new Vector3(-190, -16, 0);
            Header = new GuiAction(Settings, this, Scene_Layer, Header_Text.Body);
            Header.General_Frame.Pos = new Vector3(640, 50, 0);
            // Drops in from -200 to 0 over 0.5 s once Enter plays its timer.
            Header.MoveY_Start = -200;
            Header.MoveY_Finish = 0;
            Header.MoveY_Timer.Set_Limit(TimeSpan.FromSeconds(0.5));

            Name_Text = Create_Text(Contestant.Name);
            Name_Text.Body.Pos = new Vector3(-80, -16, 0);
            Name = new GuiAction(Settings, this, Scene_Layer, Name_Text.Body);
            // Z 30 puts the name in front of the participant's parts.
            Name.General_Frame.Pos = new Vector3(1040, 380, 30);
            // Rises from 450 to 250 over 0.4 s once Enter plays its timer.
            Name.MoveY_Start = 450;
            Name.MoveY_Finish = 250;
            Name.MoveY_Timer.Set_Limit(TimeSpan.FromSeconds(0.4));

            // Every paid question rewrites this text in the same name, points and "MP" format.
            MatchMakerInfo_Text = Create_Text(MainGameScene.Game_Show.Current_MatchMaker.Name + "  :  " + MainGameScene.Game_Show.Current_MatchMaker.MatchPoints + " MP");
            MatchMakerInfo_Text.Body.Pos = new Vector3(-150, -16, 0);
            MatchMakerInfo = new GuiAction(Settings, this, Scene_Layer, MatchMakerInfo_Text.Body);
            MatchMakerInfo.General_Frame.Pos = new Vector3(200, 50, 0);

            // Set_Question writes the question when Enter starts.
            Appearance_Text = Create_Text("");
            Appearance_Text.Body.Pos = new Vector3(-200, -100, 0);
            Appearance_Description = new Image(Load_Texture2D("Game/Menus/Contestant/Desc_Appearance"));
            Appearance_Frame.Add_Frame(Appearance_Text.Body);
            Appearance_Frame.Add_Image(Appearance_Description);

            Interests_Description = new Image(Load_Texture2D("Game/Menus/Contestant/Desc_Interests"));
            // Labels start from Interest_Num, which equals Old_Interest_Num, so Set_Interests
            // rewrites none of them until a slot changes; rows sit 40 apart from y -180.
            for (int I = 0; I < 4; I++)
            {
                Interest_Text[I] = Create_Text("" + (Interests.Subjects)Interest_Num[I]);
                Interest_Text[I].Body.Pos = new Vector3(-200, -180 + I * 40, 0);
                Interests_Frame.Add_Frame(Interest_Text[I].Body);
            }
            Interests_Frame.Add_Image(Interests_Description);

            // Each trait line ends in a question mark until Ask_Question_Trait replaces it with
            // the revealed answer.
            Trait_1 = Create_Text("Outgoing?");
            Trait_2 = Create_Text("Sociable?");
            Trait_3 = Create_Text("Perceptive?");
            Trait_4 = Create_Text("Attentive?");
            Text[] traits = new Text[] { Trait_1, Trait_2, Trait_3, Trait_4 };
            for (int I = 0; I < 4; I++)
            {
                traits[I].Body.Pos = new Vector3(-200, -180 + I * 40, 0);
                Personality_Frame.Add_Frame(traits[I].Body);
            }

            // The topic descriptions sit low in their frames, on the description bar.
            Appearance_Description.Pos_Cntr = Interests_Description.Pos_Cntr = new Vector3(.5f, .5f, 0);
            Appearance_Description.Pos = Interests_Description.Pos = new Vector3(0, 200, 1);
            // All three topic frames start hidden; Enter shows Appearance at 2.5 s and Run decides
            // which one is active after that.
            Appearance_Frame.IsActive = false;
            Interests_Frame.IsActive = false;
            Personality_Frame.IsActive = false;

            // The cost line lives in Info_Frame beside the topic frames, so it pops in and out
            // with them.
            Cost_Text = Create_Text("Cost: " + CurrentCost + " MP");
            Cost_Text.Body.Pos = new Vector3(-200, 0, 0);
            Info_Frame.Add_Frame(Appearance_Frame);
            Info_Frame.Add_Frame(Interests_Frame);
            Info_Frame.Add_Frame(Personality_Frame);
            Info_Frame.Add_Frame(Cost_Text.Body);
            // Info wraps the whole Info_Frame; its 0.25 s pop-out hides the panel quickly so Run
            // can swap the topic content and pop it back in.
            Info = new GuiAction(Settings, this, Scene_Layer, Info_Frame);
            Info.General_Frame.Pos = new Vector3(430, 300, 1);
            Info.PopOut_Timer.Set_Limit(TimeSpan.FromSeconds(0.25));

            // Description bar under the info panel, stretched 3.4 times wide.
            Description = Create_Gui(Scene_Layer, "Game/Menus/Picture_BG", 430, 500);
            Description.General_Frame.Scl = new Vector3(3.4f, 1, 1);

            // The second half of the help (right stick changes the topic) only shows above Shallow.
            Help_Frame = new Frame();
            Help_P1 = new Image(Load_Texture2D("Game/Menus/Help_ContestantCandidate"));
            Help_P2 = new Image(Load_Texture2D("Game/Menus/Contestant/Help_ChangeCriteria"));
            Help_P1.Pos_Cntr = Help_P2.Pos_Cntr = new Vector3(.5f, .5f, 0);
            Help_P1.Pos = new Vector3(-200, 0, 0);
            Help_P2.Pos = new Vector3(200, 0, 0);
            Help_P2.IsActive = MainGameScene.Game_Show.Match_Level != GameShow.MatchLevel.Shallow;
            Help_Frame.Add_Image(Help_P1);
            Help_Frame.Add_Image(Help_P2);
            Help = new GuiAction(Settings, this, Scene_Layer, Help_Frame);
            Help.General_Frame.Pos = new Vector3(640, 670, 0);

            // All four panels pop in over 0.5 s once Enter plays their timers.
            foreach (GuiAction panel in new GuiAction[] { MatchMakerInfo, Info, Description, Help })
            {
                panel.PopIn_Timer.Set_Limit(TimeSpan.FromSeconds(0.5));
            }

            // Show_Answer picks one image and slides the panel across, off screen on both sides.
            Answer = Create_Answer(Answer_Frame, out Answered_Yes, out Answered_No, out Answered_Unknown);

            // Scene_Timer stops and holds at its limit, which Enter compares for exact equality
            // before moving to the next intro step.
            Scene_Timer = new Timer(Time_Manager);
            Scene_Timer.Set_Limit(TimeSpan.FromSeconds(1.5));
            Scene_Timer.OnLimitReach = LimitAction.Hold;
            // Holds an answer on screen, then goes back to zero, which sends it out.
            Answer_Timer = new Timer(Time_Manager);
            Answer_Timer.Set_Limit(TimeSpan.FromSeconds(1.5));
            Answer_Timer.OnLimitReach = LimitAction.No_Action;
        }

        public override void Update()
        {
            base.Update();
        }

        public override void Enter()
        {
            // First Enter frame only: writes the opening question, shows the layer and starts
            // Scene_Timer toward its 1.5 s limit.
            if (Init == true)
            {
                Set_Question();
                Scene_Layer.IsActive = true;
                Scene_Timer.Play();
                Init = false;
            }

            /* Screen Intro */
            if (Scene_Timer.Get_Time() == TimeSpan.FromSeconds(1.5))
            {
                // Each intro step fires when the held timer sits exactly at its limit: 1.5 s
                // contestant, 2.0 s name, 2.25 s header, greeting and match maker panel, 2.5 s
                // info panel, 2.75 s description bar, 3.0 s help, 3.5 s done.
                Contestant.Parts.MoveX_Timer.Play();
                Contestant.Body.IsActive = true;
                // Raising the limit before Resume moves the timer past this check, so the step
                // cannot fire again on the next frame.
                Scene_Timer.Set_Limit(TimeSpan.FromSeconds(2.0));
                Scene_Timer.Resume();
            }

            if (Scene_Timer.Get_Time() == TimeSpan.FromSeconds(2.0))
            {
                Name.MoveY_Timer.Play();
                Scene_Timer.Set_Limit(TimeSpan.FromSeconds(2.25));
                Scene_Timer.Resume();
            }

            if (Scene_Timer.Get_Time() == TimeSpan.FromSeconds(2.25))
            {
                Header.MoveY_Timer.Play();
                MatchMakerInfo.PopIn_Timer.Play();
                // The greeting plays together with the header and match maker panel.
                Contestant.Voice.Say(this, Settings.VoiceLevel, ParticipantScript.Line.Greeting);
                Scene_Timer.Set_Limit(TimeSpan.FromSeconds(2.5));
                Scene_Timer.Resume();
            }

            if (Scene_Timer.Get_Time() == TimeSpan.FromSeconds(2.5))
            {
                // Appearance is shown just as the info panel pops in, so the panel never arrives
                // empty.
                Appearance_Frame.IsActive = true;
                Info.PopIn_Timer.Play();
                Scene_Timer.Set_Limit(TimeSpan.FromSeconds(2.75));
                Scene_Timer.Resume();
            }

            if (Scene_Timer.Get_Time() == TimeSpan.FromSeconds(2.75))
            {
                Description.PopIn_Timer.Play();
                Scene_Timer.Set_Limit(TimeSpan.FromSeconds(3.0));
                Scene_Timer.Resume();
            }
	        
            if (Scene_Timer.Get_Time() == TimeSpan.FromSeconds(3.0))
            {
                Help.PopIn_Timer.Play();
                Scene_Timer.Set_Limit(TimeSpan.FromSeconds(3.5));
                Scene_Timer.Resume();
            }

            // Move Contestant Heading and Body
            Contestant.Parts.Move_X();

            // Move in header text
            Header.Move_Y();

            // Move in name bar
            Name.Move_Y();

            // Bring in Match Maker Panel
            MatchMakerInfo.Pop_In();

            // Bring in Info Option Panel
            Info.Pop_In();

            // Bring in Description Bar
            Description.Pop_In();

            // Bring in Help options
            Help.Pop_In();

            if (Scene_Timer.Get_Time() == TimeSpan.FromSeconds(3.5))
            {
                // Entered is set only at the 3.5 s limit, after the help panel has had its 0.5 s
                // to pop in.
                Entered = true;
            }

            base.Enter();
        }

        public override void Run()
        {
            if (Init == true)
            {
                Scene_Timer.Set_Limit(TimeSpan.FromSeconds(3.0));
                Scene_Timer.Play();
                Init = false;
            }

            // Set_Interests and Set_Question only rewrite labels whose values changed since their
            // last call; Show_Answer steps the answer slide.
            Set_Interests();
            Set_Question();
            Show_Answer();

            // Show Answer text as necessary
            Answer.Move_X();

            // Controller_Input plays PopOut_Timer when the topic changes. Once that timer reaches
            // its limit the panel is hidden, so the matching topic frame is shown, the cost is set
            // and the panel pops back in.
            if (Info.PopOut_Timer.Get_Time() == Info.PopOut_Timer.Get_Limit() && Info_State != Previous_Info_State)
            {
                Info.PopOut_Timer.Stop();
                // Zeroing the pop-out timer stops the Pop_Out call below and satisfies
                // Controller_Input's zero check once the pop-in finishes.
                Info.PopOut_Timer.Set_Time(TimeSpan.FromSeconds(0));

                if (Info_State == InfoState.Appearance)
                {
                    CurrentCost = Appearance_Cost;
                    Cost_Text.Body.IsActive = true;
                    Appearance_Frame.IsActive = true;
                    Interests_Frame.IsActive = false;
                    Personality_Frame.IsActive = false;
                }

                if (Info_State == InfoState.Interests)
                {
                    CurrentCost = Interest_Cost;
                    Cost_Text.Body.IsActive = true;
                    Appearance_Frame.IsActive = false;
                    Interests_Frame.IsActive = true;
                    Personality_Frame.IsActive = false;
                }

                if (Info_State == InfoState.Personality)
                {
                    // Personality questions hide the cost line.
                    Cost_Text.Body.IsActive = false;
                    Appearance_Frame.IsActive = false;
                    Interests_Frame.IsActive = false;
                    Personality_Frame.IsActive = true;
                }

                // Text is rewritten on every swap, so it always shows the cost of the topic now on
                // screen.
                Cost_Text.Set_Text("Cost: " + CurrentCost + " MP");

                Previous_Info_State = Info_State;
                // Playing the pop-in holds Controller_Input back until the panel is fully in
                // again.
                Info.PopIn_Timer.Play();
            }

            // Each animation is stepped only while its own timer is in progress: pop-in below its
            // limit, pop-out above zero.
            if (Info.PopIn_Timer.Get_Time() != Info.PopIn_Timer.Get_Limit())
            {
                Info.Pop_In();
            }

            if (Info.PopOut_Timer.Get_Time() != TimeSpan.FromSeconds(0))
            {
                Info.Pop_Out();
            }

            base.Run();
        }

        public override void Exit()
        {
            // Only clears Init; the contestant's parts leave the layer in On_End_Of_Fade.
            if (Init == true)
            {
                Init = false;
            }

            base.Exit();
        }

        public override void Controller_Input()
        {
            // Buttons are read only when no answer is on screen, the info panel is fully in and
            // not leaving, and Delay_Timer is idle; each accepted press plays Delay_Timer, which
            // holds off the next press.
            if (Answer_State == AnswerState.Out)
            {
                if (Info.PopIn_Timer.Get_Time() == Info.PopIn_Timer.Get_Limit())
                {
                    if (Info.PopOut_Timer.Get_Time() == TimeSpan.FromSeconds(0))
                    {
                        if (Delay_Timer.Get_Time() == TimeSpan.FromSeconds(0))
                        {
                            // Up and down pick the category and wrap, so Cat_Num 4 (Eyes) plus one
                            // becomes 0 (Physique).
                            if (Info_State == InfoState.Appearance)
                            {
                                if (Controller_in_Use.DPadUp_Down() || Controller_in_Use.LeftThumbstickUp_Down())
                                {
                                    Cat_Num--;
                                    Delay_Timer.Play();
                                    Sound_Click1.Play(Settings.EffectLevel);
                                }

                                if (Controller_in_Use.DPadDown_Down() || Controller_in_Use.LeftThumbstickDown_Down())
                                {
                                    Cat_Num++;
                                    Delay_Timer.Play();
                                    Sound_Click2.Play(Settings.EffectLevel);
                                }

                                if (Cat_Num > Cat_Name.Length - 1)
                                {
                                    Cat_Num = 0;
                                }

                                if (Cat_Num < 0)
                                {
                                    Cat_Num = Cat_Name.Length - 1;
                                }

                                // Checked again so a frame that has already moved the category
                                // does not also change that category's answer.
                                if (Delay_Timer.Get_Time() == TimeSpan.FromSeconds(0))
                                {
                                    if (Controller_in_Use.DPadLeft_Down() || Controller_in_Use.LeftThumbstickLeft_Down())
                                    {
                                        Pref_Num[Cat_Num]--;
                                        Delay_Timer.Play();
                                        Sound_Click1.Play(Settings.EffectLevel);
                                    }

                                    if (Controller_in_Use.DPadRight_Down() || Controller_in_Use.LeftThumbstickRight_Down())
                                    {
                                        Pref_Num[Cat_Num]++;
                                        Delay_Timer.Play();
                                        Sound_Click2.Play(Settings.EffectLevel);
                                    }
                                }

                                // Wraps the answer within this category's labels: for Eyes (limit
                                // 2), right from 2 gives 3, which becomes 0.
                                if (Pref_Num[Cat_Num] > Pref_Num_Limit[Cat_Num])
                                {
                                    Pref_Num[Cat_Num] = 0;
                                }
                                
                                if (Pref_Num[Cat_Num] < 0)
                                {
                                    Pref_Num[Cat_Num] = Pref_Num_Limit[Cat_Num];
                                }

                                // A asks about the label now shown; Ask_Question charges the
                                // points itself and plays the dud sound if they fall short.
                                if (Controller_in_Use.A_Down())
                                {
                                    Ask_Question();
                                    Delay_Timer.Play();
                                }
                            }

                            // Up and down move between the four slots, wrapping 3 to 0 and -1 to
                            // 3.
                            if (Info_State == InfoState.Interests)
                            {
                                if (Controller_in_Use.DPadUp_Down() || Controller_in_Use.LeftThumbstickUp_Down())
                                {
                                    Subject_Num--;
                                    Delay_Timer.Play();
                                    Sound_Click1.Play(Settings.EffectLevel);
                                }

                                if (Controller_in_Use.DPadDown_Down() || Controller_in_Use.LeftThumbstickDown_Down())
                                {
                                    Subject_Num++;
                                    Delay_Timer.Play();
                                    Sound_Click2.Play(Settings.EffectLevel);
                                }

                                if (Subject_Num > 3)
                                {
                                    Subject_Num = 0;
                                }

                                if (Subject_Num < 0)
                                {
                                    Subject_Num = 3;
                                }

                                // direction tells Check_For_Skip which way to step past a subject
                                // held by another slot; it stays 0 when only the slot changed, and
                                // the values are then already distinct.
                                int direction = 0;

                                if (Controller_in_Use.DPadLeft_Down() || Controller_in_Use.LeftThumbstickLeft_Down())
                                {
                                    Interest_Num[Subject_Num]--;
                                    direction = -1;
                                    Delay_Timer.Play();
                                    Sound_Click1.Play(Settings.EffectLevel);
                                }

                                if (Controller_in_Use.DPadRight_Down() || Controller_in_Use.LeftThumbstickRight_Down())
                                {
                                    Interest_Num[Subject_Num]++;
                                    direction = 1;
                                    Delay_Timer.Play();
                                    Sound_Click2.Play(Settings.EffectLevel);
                                }

                                // Ten subjects, 0 to 9, wrap here before the duplicate check.
                                if (Interest_Num[Subject_Num] > 9)
                                {
                                    Interest_Num[Subject_Num] = 0;
                                }

                                if (Interest_Num[Subject_Num] < 0)
                                {
                                    Interest_Num[Subject_Num] = 9;
                                }

                                // Runs every frame even without a press; it changes nothing unless
                                // two slots share a value.
                                Check_For_Skip(direction);

                                // B, Y, X and A ask whether at least one, two, three or all four
                                // listed subjects are among the contestant's interests.
                                if (Controller_in_Use.B_Down())
                                {
                                    Ask_Question_AtleastOne();
                                    Delay_Timer.Play();
                                }

                                if (Controller_in_Use.Y_Down())
                                {
                                    Ask_Question_AtleastTwo();
                                    Delay_Timer.Play();
                                }

                                if (Controller_in_Use.X_Down())
                                {
                                    Ask_Question_AtleastThree();
                                    Delay_Timer.Play();
                                }

                                if (Controller_in_Use.A_Down())
                                {
                                    Ask_Question_AreAll();
                                    Delay_Timer.Play();
                                }
                            }

                            // The four face buttons ask about the traits in Trait_1 to Trait_4.
                            if (Info_State == InfoState.Personality)
                            {
                                // Each face button passes its trait's label, name and the
                                // contestant's HasTrait value to Ask_Question_Trait.
                                if (Controller_in_Use.B_Down())
                                {
                                    Ask_Question_Trait(Trait_1, "Outgoing", Contestant.Personal_Info.Personality.Outgoing);
                                    Delay_Timer.Play();
                                }

                                if (Controller_in_Use.Y_Down())
                                {
                                    Ask_Question_Trait(Trait_2, "Sociable", Contestant.Personal_Info.Personality.Sociable);
                                    Delay_Timer.Play();
                                }

                                if (Controller_in_Use.X_Down())
                                {
                                    Ask_Question_Trait(Trait_3, "Perceptive", Contestant.Personal_Info.Personality.Perceptive);
                                    Delay_Timer.Play();
                                }

                                if (Controller_in_Use.A_Down())
                                {
                                    Ask_Question_Trait(Trait_4, "Attentive", Contestant.Personal_Info.Personality.Attentive);
                                    Delay_Timer.Play();
                                }
                            }

                            // The right stick changes topic only above Shallow: Deep allows all
                            // three topics, any other level only Appearance and Interests.
                            if (MainGameScene.Game_Show.Match_Level != GameShow.MatchLevel.Shallow)
                            {
                                if (Controller_in_Use.RightThumbstickLeft_Down())
                                {
                                    // Stepping the enum relies on InfoState's declared order;
                                    // going below Appearance wraps to the last topic the level
                                    // allows.
                                    Info_State--;

                                    if (Info_State < 0)
                                    {
                                        if (MainGameScene.Game_Show.Match_Level == GameShow.MatchLevel.Deep)
                                        {
                                            Info_State = InfoState.Personality;
                                        }
                                        else
                                        {
                                            Info_State = InfoState.Interests;
                                        }
                                    }

                                    // The header changes at once, while Run swaps the panel
                                    // content only after the pop-out finishes.
                                    Header_Text.Set_Text("Preferred " + Info_State);

                                    // Starting the pop-out blocks all input until Run has swapped
                                    // the topic and the panel has popped back in.
                                    Info.PopOut_Timer.Play();
                                    Delay_Timer.Play();
                                }

                                if (Controller_in_Use.RightThumbstickRight_Down())
                                {
                                    // Below Deep, right from Interests gives Personality, which is
                                    // past Interests and wraps to Appearance.
                                    Info_State++;

                                    if (MainGameScene.Game_Show.Match_Level == GameShow.MatchLevel.Deep)
                                    {
                                        if (Info_State > InfoState.Personality)
                                        {
                                            Info_State = InfoState.Appearance;
                                        }
                                    }
                                    else
                                    {
                                        if (Info_State > InfoState.Interests)
                                        {
                                            Info_State = InfoState.Appearance;
                                        }
                                    }

                                    Header_Text.Set_Text("Preferred " + Info_State);

                                    Info.PopOut_Timer.Play();
                                    Delay_Timer.Play();
                                }
                            }

                            // The right shoulder goes to candidate selection and the left shoulder
                            // to pause; neither sets TakenTurn.
                            if (Controller_in_Use.RightShoulder_Down())
                            {
                                Fade_to_GameMode(GameScene.GameModes.CandidateSelect);
                                Delay_Timer.Play();
                                Sound_Pop1.Play(Settings.EffectLevel);
                            }

                            if (Controller_in_Use.LeftShoulder_Down())
                            {
                                Fade_to_GameMode(GameScene.GameModes.Pause);
                                Delay_Timer.Play();
                                Sound_Pop1.Play(Settings.EffectLevel);
                            }

                            if (Controller_in_Use.Start_Down())
                            {
                                // TakenTurn is set first; then the show fades to round end when
                                // No_Turns_Left is true, otherwise to the next turn's start.
                                MainGameScene.Game_Show.Current_MatchMaker.TakenTurn = true;

                                if (MainGameScene.Game_Show.No_Turns_Left())
                                {
                                    Fade_to_GameMode(GameScene.GameModes.RoundEnd);
                                }
                                else
                                {
                                    Fade_to_GameMode(GameScene.GameModes.TurnStart);
                                }

                                Delay_Timer.Play();
                                Sound_Pop1.Play(Settings.EffectLevel);
                            }
                        }
                    }
                }
            }
        }

        /* Give Answer */
        public void Ask_Question()
        {
            // The >= check lets a match maker spend down to exactly zero: 1 MP at cost 1 leaves 0.
            // Without enough points only the dud sound plays and nothing is charged.
            if (MainGameScene.Game_Show.Current_MatchMaker.MatchPoints >= CurrentCost)
            {
                if (Cat_Name[Cat_Num] == "Interests")
                {
                    bool found = false;

                    foreach (Interests.Subjects subject in Contestant.Personal_Info.Interest.Subject)
                    {
                        if ((int)subject == Pref_Num[Cat_Num])
                        {
                            found = true;
                            break;
                        }
                    }

                    if (found == true)
                    {
                        Answer_Yes();
                    }
                    else
                    {
                        Answer_No();
                    }
                }
                else
                {
                    // Figure out x is y
                    switch (Pref_Name[Cat_Num][Pref_Num[Cat_Num]])
                    {
                        case "Outgoing":
                            if (Contestant.Personal_Info.Personality.Outgoing == PersonalityTraits.HasTrait.Yes)
                            {
                                Answer_Yes();
                            }
                            else
                            {
                                Answer_No();
                            }
                            break;

                        case "Sociable":
                            if (Contestant.Personal_Info.Personality.Sociable == PersonalityTraits.HasTrait.Yes)
                            {
                                Answer_Yes();
                            }
                            else
                            {
                                Answer_No();
                            }
                            break;

                        case "Perceptive":
                            if (Contestant.Personal_Info.Personality.Perceptive == PersonalityTraits.HasTrait.Yes)
                            {
                                Answer_Yes();
                            }
                            else
                            {
                                Answer_No();
                            }
                            break;

                        case "Attentive":
                            if (Contestant.Personal_Info.Personality.Attentive == PersonalityTraits.HasTrait.Yes)
                            {
                                Answer_Yes();
                            }
                            else
                            {
                                Answer_No();
                            }
                            break;

                        // Cases match on label text; labels that belong to one category compare
                        // the matching appearance field directly.
                        case "Small":
                            if (Contestant.Personal_Info.Appearance.Physique == PhysiqueType.Small)
                            {
                                Answer_Yes();
                            }
                            else
                            {
                                Answer_No();
                            }
                            break;

                        // "Medium" appears under both Physique and Skin Tone, so Cat_Name picks
                        // the field: Cat_Num 2 with Pref_Num 2 reads "Medium" and compares
                        // Skin_Color with SkinColor.Medium.
                        case "Medium":
                            if (Cat_Name[Cat_Num] == "Physique")
                            {
                                if (Contestant.Personal_Info.Appearance.Physique == PhysiqueType.Medium)
                                {
                                    Answer_Yes();
                                }
                                else
                                {
                                    Answer_No();
                                }
                            }

                            if (Cat_Name[Cat_Num] == "Skin Tone")
                            {
                                if (Contestant.Personal_Info.Appearance.Skin_Color == SkinColor.Medium)
                                {
                                    Answer_Yes();
                                }
                                else
                                {
                                    Answer_No();
                                }
                            }
                            break;

                        case "Large":
                            if (Contestant.Personal_Info.Appearance.Physique == PhysiqueType.Large)
                            {
                                Answer_Yes();
                            }
                            else
                            {
                                Answer_No();
                            }
                            break;

                        case "Thin":
                            if (Contestant.Personal_Info.Appearance.Face_Shape == FaceShape.Thin)
                            {
                                Answer_Yes();
                            }
                            else
                            {
                                Answer_No();
                            }
                            break;

                        case "Average":
                            if (Contestant.Personal_Info.Appearance.Face_Shape == FaceShape.Average)
                            {
                                Answer_Yes();
                            }
                            else
                            {
                                Answer_No();
                            }
                            break;

                        case "Full":
                            if (Contestant.Personal_Info.Appearance.Face_Shape == FaceShape.Full)
                            {
                                Answer_Yes();
                            }
                            else
                            {
                                Answer_No();
                            }
                            break;

                        case "Light":
                            if (Contestant.Personal_Info.Appearance.Skin_Color == SkinColor.Light)
                            {
                                Answer_Yes();
                            }
                            else
                            {
                                Answer_No();
                            }
                            break;

                        case "Dark":
                            if (Contestant.Personal_Info.Appearance.Skin_Color == SkinColor.Dark)
                            {
                                Answer_Yes();
                            }
                            else
                            {
                                Answer_No();
                            }
                            break;

                        // "Brown" is both a hair and an eye label, so Cat_Name decides whether
                        // Hair_Color or Eye_Color is compared.
                        case "Brown":
                            if (Cat_Name[Cat_Num] == "Hair")
                            {
                                if (Contestant.Personal_Info.Appearance.Hair_Color == HairColor.Brown)
                                {
                                    Answer_Yes();
                                }
                                else
                                {
                                    Answer_No();
                                }
                            }

                            if (Cat_Name[Cat_Num] == "Eyes")
                            {
                                if (Contestant.Personal_Info.Appearance.Eye_Color == EyeColor.Brown)
                                {
                                    Answer_Yes();
                                }
                                else
                                {
                                    Answer_No();
                                }
                            }
                            break;

                        case "Black":
                            if (Contestant.Personal_Info.Appearance.Hair_Color == HairColor.Black)
                            {
                                Answer_Yes();
                            }
                            else
                            {
                                Answer_No();
                            }
                            break;

                        case "Blond":
                            if (Contestant.Personal_Info.Appearance.Hair_Color == HairColor.Blond)
                            {
                                Answer_Yes();
                            }
                            else
                            {
                                Answer_No();
                            }
                            break;

                        case "Blue":
                            if (Contestant.Personal_Info.Appearance.Eye_Color == EyeColor.Blue)
                            {
                                Answer_Yes();
                            }
                            else
                            {
                                Answer_No();
                            }
                            break;

                        case "Green":
                            if (Contestant.Personal_Info.Appearance.Eye_Color == EyeColor.Green)
                            {
                                Answer_Yes();
                            }
                            else
                            {
                                Answer_No();
                            }
                            break;

                        case "Red":
                            if (Contestant.Personal_Info.Appearance.Hair_Color == HairColor.Red)
                            {
                                Answer_Yes();
                            }
                            else
                            {
                                Answer_No();
                            }
                            break;

                        default:
                            break;
                    }
                }

                // Points are charged after the answer is set, whether it is yes or no, and the
                // match maker text is refreshed to match.
                MainGameScene.Game_Show.Current_MatchMaker.MatchPoints -= CurrentCost;
                MatchMakerInfo_Text.Set_Text(MainGameScene.Game_Show.Current_MatchMaker.Name + "  :  " + MainGameScene.Game_Show.Current_MatchMaker.MatchPoints + " MP");
            }
            else
            {
                Sound_Dud.Play(Settings.EffectLevel);
            }
        }

        /// <summary>
        /// Moves the selected slot's value past every subject held by another slot, stepping +1
        /// when direction is 1 and -1 for any other value, wrapping within 0 to 9.
        /// </summary>
        public void Check_For_Skip(int direction)
        {
            bool check_again = false;

            // Example: slots {0,1,2,3} with slot 0 stepped right to 1. The loop meets slot 1 and
            // moves to 2, meets slot 2 and moves to 3, meets slot 3 and moves to 4; the next pass
            // finds no clash, leaving 4.
            for (int I = 0; I < 4; I++)
            {
                if (Subject_Num != I)
                {
                    if(Interest_Num[Subject_Num] == Interest_Num[I])
                    {
                        if (direction == 1)
                        {
                            Interest_Num[Subject_Num]++;
                        }
                        else
                        {
                            Interest_Num[Subject_Num]--;
                        }

                        check_again = true;
                    }
                }
            }

            // A value of 10 or -1 reached inside the loop matches no slot; it wraps here and the
            // next pass compares the wrapped value.
            if (Interest_Num[Subject_Num] > 9)
            {
                Interest_Num[Subject_Num] = 0;
            }

            if (Interest_Num[Subject_Num] < 0)
            {
                Interest_Num[Subject_Num] = 9;
            }

            // Another pass catches clashes with slots already passed: slot 3 at 3 stepped left to
            // 2 clashes with slot 2 and becomes 1, then 0 on the next pass, then -1, which wraps
            // to 9. The last pass finds no clash. Three other slots fill at most three of ten
            // values, so the recursion stops.
            if (check_again == true)
            {
                Check_For_Skip(direction);
            }
        }

        /// <summary>
        /// Counts the contestant's subjects found among the four listed slots; the slot values are
        /// distinct, so each contestant subject adds at most one. Contestant {2,5,7} with slots
        /// {0,1,2,5} gives 2, so this and AtleastTwo answer yes, AtleastThree and AreAll no.
        /// </summary>
        public void Ask_Question_AtleastOne()
        {
            if (MainGameScene.Game_Show.Current_MatchMaker.MatchPoints >= CurrentCost)
            {
                int match_count = 0;

                foreach (Interests.Subjects subject in Contestant.Personal_Info.Interest.Subject)
                {
                    for (int I = 0; I < 4; I++)
                    {
                        if ((int)subject == Interest_Num[I])
                        {
                            match_count++;
                        }
                    }
                }

                if (match_count >= 1)
                {
                    Answer_Yes();
                }
                else
                {
                    Answer_No();
                }

                MainGameScene.Game_Show.Current_MatchMaker.MatchPoints -= CurrentCost;
                MatchMakerInfo_Text.Set_Text(MainGameScene.Game_Show.Current_MatchMaker.Name + "  :  " + MainGameScene.Game_Show.Current_MatchMaker.MatchPoints + " MP");
            }
            else
            {
                Sound_Dud.Play(Settings.EffectLevel);
            }
        }

        /// <summary>
        /// Same count as Ask_Question_AtleastOne, answering yes from two matches up.
        /// </summary>
        public void Ask_Question_AtleastTwo()
        {
            if (MainGameScene.Game_Show.Current_MatchMaker.MatchPoints >= CurrentCost)
            {
                int match_count = 0;

                foreach (Interests.Subjects subject in Contestant.Personal_Info.Interest.Subject)
                {
                    for (int I = 0; I < 4; I++)
                    {
                        if ((int)subject == Interest_Num[I])
                        {
                            match_count++;
                        }
                    }
                }

                if (match_count >= 2)
                {
                    Answer_Yes();
                }
                else
                {
                    Answer_No();
                }

                MainGameScene.Game_Show.Current_MatchMaker.MatchPoints -= CurrentCost;
                MatchMakerInfo_Text.Set_Text(MainGameScene.Game_Show.Current_MatchMaker.Name + "  :  " + MainGameScene.Game_Show.Current_MatchMaker.MatchPoints + " MP");
            }
            else
            {
                Sound_Dud.Play(Settings.EffectLevel);
            }
        }

        /// <summary>
        /// Same count as Ask_Question_AtleastOne, answering yes from three matches up.
        /// </summary>
        public void Ask_Question_AtleastThree()
        {
            if (MainGameScene.Game_Show.Current_MatchMaker.MatchPoints >= CurrentCost)
            {
                int match_count = 0;

                foreach (Interests.Subjects subject in Contestant.Personal_Info.Interest.Subject)
                {
                    for (int I = 0; I < 4; I++)
                    {
                        if ((int)subject == Interest_Num[I])
                        {
                            match_count++;
                        }
                    }
                }

                if (match_count >= 3)
                {
                    Answer_Yes();
                }
                else
                {
                    Answer_No();
                }

                MainGameScene.Game_Show.Current_MatchMaker.MatchPoints -= CurrentCost;
                MatchMakerInfo_Text.Set_Text(MainGameScene.Game_Show.Current_MatchMaker.Name + "  :  " + MainGameScene.Game_Show.Current_MatchMaker.MatchPoints + " MP");
            }
            else
            {
                Sound_Dud.Play(Settings.EffectLevel);
            }
        }

        /// <summary>
        /// Same count as Ask_Question_AtleastOne, answering yes only when the count is exactly 4.
        /// </summary>
        public void Ask_Question_AreAll()
        {
            if (MainGameScene.Game_Show.Current_MatchMaker.MatchPoints >= CurrentCost)
            {
                int match_count = 0;

                foreach (Interests.Subjects subject in Contestant.Personal_Info.Interest.Subject)
                {
                    for (int I = 0; I < 4; I++)
                    {
                        if ((int)subject == Interest_Num[I])
                        {
                            match_count++;
                        }
                    }
                }

                if (match_count == 4)
                {
                    Answer_Yes();
                }
                else
                {
                    Answer_No();
                }

                MainGameScene.Game_Show.Current_MatchMaker.MatchPoints -= CurrentCost;
                MatchMakerInfo_Text.Set_Text(MainGameScene.Game_Show.Current_MatchMaker.Name + "  :  " + MainGameScene.Game_Show.Current_MatchMaker.MatchPoints + " MP");
            }
            else
            {
                Sound_Dud.Play(Settings.EffectLevel);
            }
        }
        /// <summary>
        /// Answers whether the contestant has the trait and writes the answer on its line, for the
        /// same CurrentCost as the other questions.
        /// </summary>
        public void Ask_Question_Trait(Text trait, string name, PersonalityTraits.HasTrait has_trait)
        {
            if (MainGameScene.Game_Show.Current_MatchMaker.MatchPoints >= CurrentCost)
            {
                if (has_trait == PersonalityTraits.HasTrait.Yes)
                {
                    Answer_Yes();
                }
                else
                {
                    Answer_No();
                }

                // The line keeps the HasTrait name, as in "Outgoing: Yes", after the answer panel
                // slides away.
                trait.Set_Text(name + ": " + has_trait);

                MainGameScene.Game_Show.Current_MatchMaker.MatchPoints -= CurrentCost;
                MatchMakerInfo_Text.Set_Text(MainGameScene.Game_Show.Current_MatchMaker.Name + "  :  " + MainGameScene.Game_Show.Current_MatchMaker.MatchPoints + " MP");
            }
            else
            {
                Sound_Dud.Play(Settings.EffectLevel);
            }
        }

        /// <summary>
        /// Only records the answer and plays the voice line; Show_Answer starts the slide on its
        /// next call while the panel is out.
        /// </summary>
        public void Answer_Yes()
        {
            GiveAnswer_State = GiveAnswerState.Yes;
            Contestant.Voice.Say(this, Settings.VoiceLevel, ParticipantScript.Line.AnswerYes);
        }

        public void Answer_No()
        {
            GiveAnswer_State = GiveAnswerState.No;
            Contestant.Voice.Say(this, Settings.VoiceLevel, ParticipantScript.Line.AnswerNo);
        }

        /// <summary>
        /// Records an unknown answer without any voice line.
        /// </summary>
        public void Answer_Unknown()
        {
            GiveAnswer_State = GiveAnswerState.Unknown;
        }

        /// <summary>
        /// Rewrites the question when the category or its answer changed since the last write:
        /// Cat_Num 0 with Pref_Num 1 gives "Medium Physique?". Returning to a category also
        /// rewrites, because Old_Cat_Num differs.
        /// </summary>
        public void Set_Question()
        {
            if (Cat_Num != Old_Cat_Num || Pref_Num[Cat_Num] != Old_Pref_Num[Cat_Num])
            {
                Appearance_Text.Set_Text(Pref_Name[Cat_Num][Pref_Num[Cat_Num]] + " "
                    + Cat_Name[Cat_Num] + "?");

                Old_Cat_Num = Cat_Num;
                // Only this category's stored answer is updated; the other categories keep their
                // last written values.
                Old_Pref_Num[Cat_Num] = Pref_Num[Cat_Num];
            }
        }

        /// <summary>
        /// When the selected slot changes, every label goes back to white, then the selected one
        /// gets full red, zero blue and green from Tool.GetPercent(240, 255). Labels whose subject
        /// changed are rewritten with the enum name.
        /// </summary>
        public void Set_Interests()
        {
            if (Subject_Num != Old_Subject_Num)
            {
                for (int I = 0; I < 4; I++)
                {
                    Interest_Text[I].Body.Color.r = 1.0f;
                    Interest_Text[I].Body.Color.g = 1.0f;
                    Interest_Text[I].Body.Color.b = 1.0f;
                }

                Interest_Text[Subject_Num].Body.Color.r = 1.0f;
                Interest_Text[Subject_Num].Body.Color.g = Tool.GetPercent(240, 255);
                Interest_Text[Subject_Num].Body.Color.b = 0.0f;

                Old_Subject_Num = Subject_Num;
            }

            for (int I = 0; I < 4; I++)
            {
                if (Interest_Num[I] != Old_Interest_Num[I])
                {
                    Interest_Text[I].Set_Text("" + (Interests.Subjects)Interest_Num[I]);

                    Old_Interest_Num[I] = Interest_Num[I];
                }
            }
        }

        /// <summary>
        /// NotAsked means no answer is waiting to be shown.
        /// </summary>
        private enum GiveAnswerState
        {
            NotAsked,
            Yes,
            No,
            Unknown
        }

        private enum AnswerState
        {
            MovingIn,
            In,
            MovingOut,
            Out
        }

        /// <summary>
        /// Order matters: Controller_Input steps this enum with ++ and -- and wraps it by comparing
        /// against Interests and Personality.
        /// </summary>
        private enum InfoState
        {
            Appearance,
            Interests,
            Personality
        }

        private enum Category
        {
            Physique,
            Face,
            Skin,
            Hair,
            Eyes,
        }

        /// <summary>
        /// A waiting answer, while the panel is out, turns on exactly one of the three images and
        /// slides the panel in from -1000 to 0.
        /// </summary>
        public void Show_Answer()
        {
            if (Answer_State == AnswerState.Out)
            {
                if (GiveAnswer_State != GiveAnswerState.NotAsked)
                {
                    if (GiveAnswer_State == GiveAnswerState.Yes)
                    {
                        Answered_Yes.IsActive = true;
                        Answered_No.IsActive = false;
                        Answered_Unknown.IsActive = false;
                    }

                    if (GiveAnswer_State == GiveAnswerState.No)
                    {
                        Answered_No.IsActive = true;
                        Answered_Yes.IsActive = false;
                        Answered_Unknown.IsActive = false;
                    }

                    if (GiveAnswer_State == GiveAnswerState.Unknown)
                    {
                        Answered_Unknown.IsActive = true;
                        Answered_Yes.IsActive = false;
                        Answered_No.IsActive = false;
                    }

                    // Start and finish are set on every slide because the same panel moves both in
                    // and out.
                    Answer.MoveX_Start = -1000;
                    Answer.MoveX_Finish = 0;
                    Answer.Set_MoveIn();
                    Answer_State = AnswerState.MovingIn;
                    Answer.MoveX_Timer.Play();
                }
            }

            // While in, the panel waits for Answer_Timer to return to zero, then slides out from 0
            // to 1000.
            if (Answer_State == AnswerState.In)
            {
                if (Answer_Timer.Get_Time() == TimeSpan.FromSeconds(0))
                {
                    Answer.MoveX_Start = 0;
                    Answer.MoveX_Finish = 1000;
                    Answer.Set_MoveOut();
                    Answer_State = AnswerState.MovingOut;
                    Answer.MoveX_Timer.Play();
                }
            }

            // MovingIn and MovingOut share this check; after a slide-in the first branch sets In,
            // so the second one does not match in the same call.
            if (Answer.MoveX_Timer.Get_Time() == Answer.MoveX_Timer.Get_Limit())
            {
                if (Answer_State == AnswerState.MovingIn)
                {
                    // Starting Answer_Timer here begins the hold time before the In branch sends
                    // the panel out.
                    Answer_Timer.Play();
                    Answer_State = AnswerState.In;
                }
                if (Answer_State == AnswerState.MovingOut)
                {
                    Answer_State = AnswerState.Out;
                    // Clearing the answer last returns to Out, which lets Controller_Input take
                    // the next question.
                    GiveAnswer_State = GiveAnswerState.NotAsked;
                }
            }
        }

        public override void On_End_Of_Fade()
        {
            // Takes the contestant's parts off this layer, undoing Load's Add_to_Layer, before the
            // base fade handling runs.
            Contestant.Parts.Remove_from_Layer(Scene_Layer);
            base.On_End_Of_Fade();
        }
    }
}
