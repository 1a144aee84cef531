/*
 * Lets the current match maker browse twenty candidates on a 5 by 4 picture grid, colour-tag them
 * and choose where the game goes next. Load builds every panel and timer. Enter then pops the
 * panels in one after another as Scene_Timer climbs. Run moves the chosen candidate between four
 * states and slides them in or out, while Controller_Input moves the cursor, sets tags and starts
 * fades. CandidateNum, Candidate_State and Previous_CandidateNum are shared by all of these.
 * On_End_Of_Fade detaches the candidates and stores the one under the cursor as the selected
 * candidate.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using GameFrame;
using GameFrame.Nodes;
using GameFrame.Nodes.Elements;
using ThePerfectMatch.Objects;
using ThePerfectMatch.Scenes;

namespace ThePerfectMatch.Menus
{
    class CandidateSelectMenu : Menu
    {
        /// <summary>
        /// Run moves through Out, MovingIn, In, MovingOut and back to Out; the moving states end
        /// when the candidate's MoveX_Timer reaches its limit.
        /// </summary>
        private enum CandidateState
        {
            MovingOut,
            Out,
            MovingIn,
            In
        }

        private Objects.GuiAction CandidateList;
        private Frame CandidateList_Frame;

        private Participant Candidate;
        private int CandidateNum;
        /// <summary>
        /// Index i matches Candidates[i] and the grid cell Candidate_Col + Candidate_Row * 5.
        /// </summary>
        private GuiAction[] Candidate_Pictures = new GuiAction[20];

        /// <summary>
        /// Candidate_Col wraps within 0 to 4 and Candidate_Row within 0 to 3, so CandidateNum stays
        /// within 0 to 19.
        /// </summary>
        private int Candidate_Col;
        private int Candidate_Row;

        private GuiAction Candidate_Name;
        private Text Candidate_Name_Text;

        private GuiAction Interests_Gui;
        private Frame Interests_Frame = new Frame();
        private Text[] Interest_Text = new Text[4];

        /// <summary>
        /// Starting at Out makes the first Run frame load candidate CandidateNum and slide them in.
        /// </summary>
        private CandidateState Candidate_State = CandidateState.Out;
        private bool Change_Candidate;

        private GuiAction MatchMakerInfo;
        private Text MatchMakerInfo_Text;

        private GuiAction Help;
        private Frame Help_Frame = new Frame();
        private Image Help_P1;
        private Image Help_P2;

        /// <summary>
        /// Scene_Timer times both Enter's staged pop-ins and Run's start. With Hold it stops at its
        /// limit, which lets Enter test Get_Time for exact equality with each limit.
        /// </summary>
        private Timer Scene_Timer;
        private Timer Change_Timer;

        /// <summary>
        /// Set_SelectedCandidate overwrites this with CandidateNum on the first Run frame, because
        /// Candidate_State starts at Out.
        /// </summary>
        private int Previous_CandidateNum = 1;


        public CandidateSelectMenu(SceneManager scene_manager, string name)
            : base(scene_manager, name)
        {

        }

        /// <summary>
        /// The 20 pictures in a 5 by 4 grid on the left, the chosen candidate standing on the
        /// right with the name below and the interests beside, the match maker's points at the top
        /// and the help at the bottom.
        /// </summary>
        public override void Load()
        {
            base.Load();

            // Marks the game show as being in candidate selection while this menu is loaded.
            MainGameScene.Game_Show.GameShow_State = GameShow.GameShowState.CandidateSelect;

            CandidateList_Frame = new Frame();
            // Each picture is placed by i % 5 for the column and i / 5 for the row. For i = 7 that
            // is column 2, row 1, so the offset is (-260 + 260, -195 + 130) = (0, -65), and with
            // the list at (340, 350) it sits at (340, 285).
            for (int i = 0; i < Candidate_Pictures.Length; i++)
            {
                Participant candidate = MainGameScene.Game_Show.Candidates[i];
                // The frames show this match maker's colour tags.
                candidate.Framing.Color.r = MainGameScene.Game_Show.Current_MatchMaker.CandidateColors[i].r;
                candidate.Framing.Color.g = MainGameScene.Game_Show.Current_MatchMaker.CandidateColors[i].g;
                candidate.Framing.Color.b = MainGameScene.Game_Show.Current_MatchMaker.CandidateColors[i].b;
                // All twenty candidates share one anchor, so whichever is chosen appears in the
                // same spot.
                candidate.Parts.General_Frame.Pos = new Vector3(640, 380, 0);

                // Each picture gets its own GuiAction that holds the candidate's Picture_Frame.
                // On_End_Of_Fade removes that frame again.
                Candidate_Pictures[i] = new GuiAction(Settings, this, new Frame());
                Candidate_Pictures[i].Img.Add_Frame(candidate.Picture_Frame);
                Candidate_Pictures[i].General_Frame.Pos = new Vector3(-260 + (i % 5) * 130, -195 + (i / 5) * 130, 0);
                Candidate_Pictures[i].General_Frame.Scl = new Vector3(.6f, .6f, 1);
                Candidate_Pictures[i].Bounce_Timer.Set_Limit(TimeSpan.FromSeconds(0.5));
                CandidateList_Frame.Add_Frame(Candidate_Pictures[i].General_Frame);
            }
            // Only the list is given Scene_Layer; the picture frames are children of
            // CandidateList_Frame.
            CandidateList = new GuiAction(Settings, this, Scene_Layer, CandidateList_Frame);
            CandidateList.General_Frame.Pos = new Vector3(340, 350, 0);

            // Hidden until Run, which slides the candidate in.
            Candidate = MainGameScene.Game_Show.Candidates[CandidateNum];
            Candidate.Parts.Add_to_Layer(Scene_Layer);
            Candidate.Body.IsActive = false;

            // These texts start with candidate 0; Set_SelectedCandidate rewrites them whenever the
            // candidate changes.
            Candidate_Name_Text = Create_Text(Candidate.Name);
            Candidate_Name_Text.Body.Pos = new Vector3(-80, -16, 0);
            Candidate_Name = new GuiAction(Settings, this, Scene_Layer, Candidate_Name_Text.Body);
            // Z 30 puts the name in front of the participant's parts.
            Candidate_Name.General_Frame.Pos = new Vector3(1040, 380, 30);
            // 450 is the hidden end of the name's slide (MoveOut's finish, MoveIn's start), so the
            // name starts out of place until the first MoveIn.
            Candidate_Name.MoveY_Start = 450;
            Candidate_Name.Img.IsActive = false;

            // Reads the first four interest subjects, so each candidate needs at least four. Rows
            // sit 40 apart, at y -80, -40, 0 and 40.
            for (int i = 0; i < Interest_Text.Length; i++)
            {
                Interest_Text[i] = Create_Text(Candidate.Personal_Info.Interest.Subject[i].ToString());
                Interest_Text[i].Body.Pos = new Vector3(-120, -80 + i * 40, 0);
                Interests_Frame.Add_Frame(Interest_Text[i].Body);
            }
            Interests_Gui = new GuiAction(Settings, this, Scene_Layer, Interests_Frame);
            Interests_Gui.General_Frame.Pos = new Vector3(800, 300, 0);
            // The interests pop in over 0.4 s and out over 0.3 s, matching the candidate's 0.5 s
            // in and 0.4 s out slides fairly closely.
            Interests_Gui.PopIn_Timer.Set_Limit(TimeSpan.FromSeconds(0.4));
            Interests_Gui.PopOut_Timer.Set_Limit(TimeSpan.FromSeconds(0.3));
            Interests_Gui.Img.IsActive = false;

            // Shows the match maker's name and MatchPoints, followed by " MP", read once at Load.
            MatchMakerInfo_Text = Create_Text(MainGameScene.Game_Show.Current_MatchMaker.Name + "  :  " + MainGameScene.Game_Show.Current_MatchMaker.MatchPoints + " MP");
            MatchMakerInfo_Text.Body.Pos = new Vector3(-150, -16, 0);
            MatchMakerInfo = new GuiAction(Settings, this, Scene_Layer, MatchMakerInfo_Text.Body);
            MatchMakerInfo.General_Frame.Pos = new Vector3(200, 50, 0);

            // The second half of the help names A (interview) only at the Deep level.
            Help_P1 = new Image(Load_Texture2D("Game/Menus/CandidateSelect/Help_CandidateSelect_Part1"));
            Help_P2 = new Image(Load_Texture2D(MainGameScene.Game_Show.Match_Level == GameShow.MatchLevel.Deep ?
                "Game/Menus/CandidateSelect/Help_CandidateSelect_Part2_2" : "Game/Menus/CandidateSelect/Help_CandidateSelect_Part2_1"));
            // Both halves are centred on their own midpoints. With the frame at x 640 they sit
            // centred at 440 and 840.
            Help_P1.Pos_Cntr = Help_P2.Pos_Cntr = new Vector3(.5f, .5f, 0);
            Help_P1.Pos = new Vector3(-200, 0, 0);
            Help_P2.Pos = new Vector3(200, 0, 0);
            Help_Frame.Add_Image(Help_P1);
            Help_Frame.Add_Image(Help_P2);
            Help = new GuiAction(Settings, this, Scene_Layer, Help_Frame);
            Help.General_Frame.Pos = new Vector3(640, 670, 0);

            foreach (GuiAction panel in new GuiAction[] { CandidateList, MatchMakerInfo, Help })
            {
                panel.PopIn_Timer.Set_Limit(TimeSpan.FromSeconds(0.5));
            }

            // Scene_Timer first stops at 1.5 s. Enter then raises its limit step by step to
            // schedule each panel.
            Scene_Timer = new Timer(Time_Manager);
            Scene_Timer.Set_Limit(TimeSpan.FromSeconds(1.5));
            Scene_Timer.OnLimitReach = LimitAction.Hold;
            Change_Timer = new Timer(Time_Manager);
            Change_Timer.Set_Limit(TimeSpan.FromSeconds(0.5));
            Change_Timer.OnLimitReach = LimitAction.Hold;
        }

        public override void Update()
        {
            base.Update();
        }

        public override void Enter()
        {
            // Runs once per entry: shows the layer and starts the staged timeline.
            if (Init)
            {
                Scene_Layer.IsActive = true;
                Scene_Timer.Play();

                Init = false;
            }

            // The timeline runs 1.5 s list, 2 s match maker info, 2.25 s help, 2.75 s done. After
            // each step the limit is raised and the timer resumed. Within the same frame the time
            // still equals the old value, so the next check waits for a later frame.
            if (Scene_Timer.Get_Time() == TimeSpan.FromSeconds(1.5))
            {
                CandidateList.PopIn_Timer.Play();
                Scene_Timer.Set_Limit(TimeSpan.FromSeconds(2));
                Scene_Timer.Resume();
            }
            if (Scene_Timer.Get_Time() == TimeSpan.FromSeconds(2))
            {
                MatchMakerInfo.PopIn_Timer.Play();
                Scene_Timer.Set_Limit(TimeSpan.FromSeconds(2.25));
                Scene_Timer.Resume();
            }

            if (Scene_Timer.Get_Time() == TimeSpan.FromSeconds(2.25))
            {
                Help.PopIn_Timer.Play();
                Scene_Timer.Set_Limit(TimeSpan.FromSeconds(2.75));
                Scene_Timer.Resume();
            }

            // These are called on every Enter frame, both before and after each panel's timer has
            // been played.
            CandidateList.Pop_In();
            MatchMakerInfo.Pop_In();
            Help.Pop_In();

            if (Scene_Timer.Get_Time() == TimeSpan.FromSeconds(2.75))
            {
                // Scene_Timer is held at 2.75 s, so this condition stays true once reached.
                Entered = true;
            }

            base.Enter();
        }

        public override void Run()
        {
            if (Init)
            {
                // The candidate's body, the name and (beyond Shallow) the interests are hidden in
                // Load and shown only when Run starts.
                Candidate.Body.IsActive = true;
                Candidate_Name.Img.IsActive = true;

                // The interests panel stays hidden at the Shallow level, which asks no interests.
                // MoveIn and MoveOut still run its pop timers there.
                if (MainGameScene.Game_Show.Match_Level != GameShow.MatchLevel.Shallow)
                {
                    Interests_Gui.Img.IsActive = true;
                }

                Scene_Timer.Set_Limit(TimeSpan.FromSeconds(3));
                Scene_Timer.Play();

                Init = false;
            }

            // Called every frame on whichever picture the cursor is on.
            Candidate_Pictures[CandidateNum].Bounce();

            // Change States --------------------------------------
            if (Candidate_State == CandidateState.MovingIn)
            {
                if (Candidate.Parts.MoveX_Timer.Get_Time() == Candidate.Parts.MoveX_Timer.Get_Limit())
                {
                    Candidate_State = CandidateState.In;
                }
            }
            if (Candidate_State == CandidateState.MovingOut)
            {
                if (Candidate.Parts.MoveX_Timer.Get_Time() == Candidate.Parts.MoveX_Timer.Get_Limit())
                {
                    Candidate_State = CandidateState.Out;
                }
            }

            // While Out, the parts stay hidden and Set_SelectedCandidate re-reads CandidateNum
            // every frame. The cursor can therefore move several cells before anyone is shown.
            if (Candidate_State == CandidateState.Out)
            {
                Candidate.Parts.Img.IsActive = false;
                Set_SelectedCandidate();
            }
            // The new candidate slides in only once every D-pad and left-stick direction reports
            // _Up. While a direction is held, the candidate stays out and the cursor keeps moving.
            if (Candidate_State == CandidateState.Out && Controller_in_Use.DPadLeft_Up() && Controller_in_Use.DPadRight_Up() && Controller_in_Use.DPadUp_Up() && Controller_in_Use.DPadDown_Up()
                && Controller_in_Use.LeftThumbstickLeft_Up() && Controller_in_Use.LeftThumbstickRight_Up() && Controller_in_Use.LeftThumbstickUp_Up() && Controller_in_Use.LeftThumbstickDown_Up())
            {
                Candidate.Parts.Img.IsActive = true;
                MoveIn_Candidate();
            }


            //-------- animations --------//
            Candidate.Parts.Move_X();
            Candidate_Name.Move_Y();

            // The interests animate only during the two moving states, so their pop timers line up
            // with the candidate's slide.
            if (Candidate_State == CandidateState.MovingIn)
            {
                Interests_Gui.Pop_In();
            }
            if (Candidate_State == CandidateState.MovingOut)
            {
                Interests_Gui.Pop_Out();
            }
            //----------------------------//

            base.Run();
        }

        /// <summary>
        /// Leaves at once with no animation; Init is cleared the same way as in the other phases.
        /// </summary>
        public override void Exit()
        {
            if (Init)
            {
                Init = false;
            }

            Exited = true;

            base.Exit();
        }

        public override void Controller_Input()
        {
            // Input is read only while Delay_Timer reads zero and no menu change is pending. Each
            // accepted action plays Delay_Timer, which spaces out actions. The colour tags below
            // don't play it.
            if (Delay_Timer.Get_Time() == TimeSpan.FromSeconds(0) && ChangingMenu == 0)
            {
                // Tagging works while the candidate is In or sliding in. Stick click gives white,
                // left blue, right red, up yellow, down green. Each tag is written to the match
                // maker's CandidateColors and copied into Framing.Color so the frame changes at
                // once.
                if(Candidate_State == CandidateState.In || Candidate_State == CandidateState.MovingIn)
                {
                    if(Controller_in_Use.RightStick_Down())
                    {
                        MainGameScene.Game_Show.Current_MatchMaker.CandidateColors[CandidateNum].r = 1f;
                        MainGameScene.Game_Show.Current_MatchMaker.CandidateColors[CandidateNum].g = 1f;
                        MainGameScene.Game_Show.Current_MatchMaker.CandidateColors[CandidateNum].b = 1f;

                        Candidate.Framing.Color.r = MainGameScene.Game_Show.Current_MatchMaker.CandidateColors[CandidateNum].r;
                        Candidate.Framing.Color.g = MainGameScene.Game_Show.Current_MatchMaker.CandidateColors[CandidateNum].g;
                        Candidate.Framing.Color.b = MainGameScene.Game_Show.Current_MatchMaker.CandidateColors[CandidateNum].b;
                    }
                    if (Controller_in_Use.RightThumbstickLeft_Down())
                    {
                        MainGameScene.Game_Show.Current_MatchMaker.CandidateColors[CandidateNum].r = 0f;
                        MainGameScene.Game_Show.Current_MatchMaker.CandidateColors[CandidateNum].g = 0f;
                        MainGameScene.Game_Show.Current_MatchMaker.CandidateColors[CandidateNum].b = 1f;

                        Candidate.Framing.Color.r = MainGameScene.Game_Show.Current_MatchMaker.CandidateColors[CandidateNum].r;
                        Candidate.Framing.Color.g = MainGameScene.Game_Show.Current_MatchMaker.CandidateColors[CandidateNum].g;
                        Candidate.Framing.Color.b = MainGameScene.Game_Show.Current_MatchMaker.CandidateColors[CandidateNum].b;
                    }
                    if (Controller_in_Use.RightThumbstickRight_Down())
                    {
                        MainGameScene.Game_Show.Current_MatchMaker.CandidateColors[CandidateNum].r = 1f;
                        MainGameScene.Game_Show.Current_MatchMaker.CandidateColors[CandidateNum].g = 0f;
                        MainGameScene.Game_Show.Current_MatchMaker.CandidateColors[CandidateNum].b = 0f;

                        Candidate.Framing.Color.r = MainGameScene.Game_Show.Current_MatchMaker.CandidateColors[CandidateNum].r;
                        Candidate.Framing.Color.g = MainGameScene.Game_Show.Current_MatchMaker.CandidateColors[CandidateNum].g;
                        Candidate.Framing.Color.b = MainGameScene.Game_Show.Current_MatchMaker.CandidateColors[CandidateNum].b;
                    }
                    if (Controller_in_Use.RightThumbstickUp_Down())
                    {
                        MainGameScene.Game_Show.Current_MatchMaker.CandidateColors[CandidateNum].r = 1f;
                        MainGameScene.Game_Show.Current_MatchMaker.CandidateColors[CandidateNum].g = 1f;
                        MainGameScene.Game_Show.Current_MatchMaker.CandidateColors[CandidateNum].b = 0f;

                        Candidate.Framing.Color.r = MainGameScene.Game_Show.Current_MatchMaker.CandidateColors[CandidateNum].r;
                        Candidate.Framing.Color.g = MainGameScene.Game_Show.Current_MatchMaker.CandidateColors[CandidateNum].g;
                        Candidate.Framing.Color.b = MainGameScene.Game_Show.Current_MatchMaker.CandidateColors[CandidateNum].b;
                    }
                    if (Controller_in_Use.RightThumbstickDown_Down())
                    {
                        MainGameScene.Game_Show.Current_MatchMaker.CandidateColors[CandidateNum].r = 0f;
                        MainGameScene.Game_Show.Current_MatchMaker.CandidateColors[CandidateNum].g = 1f;
                        MainGameScene.Game_Show.Current_MatchMaker.CandidateColors[CandidateNum].b = 0f;

                        Candidate.Framing.Color.r = MainGameScene.Game_Show.Current_MatchMaker.CandidateColors[CandidateNum].r;
                        Candidate.Framing.Color.g = MainGameScene.Game_Show.Current_MatchMaker.CandidateColors[CandidateNum].g;
                        Candidate.Framing.Color.b = MainGameScene.Game_Show.Current_MatchMaker.CandidateColors[CandidateNum].b;
                    }
                }

                // Navigation and actions are ignored mid-slide, so a MoveOut is never started on a
                // half-arrived candidate.
                if (Candidate_State == CandidateState.In || Candidate_State == CandidateState.Out)
                {
                    // Each of the four moves wraps, for example column 4 then right gives 0, and
                    // row 0 then up gives 3. It then recomputes CandidateNum and moves the bounce
                    // to the new picture. If a candidate is In, it slides them out; when Out, the
                    // next Run frame swaps candidates directly.
                    if (Controller_in_Use.DPadRight_Down() || Controller_in_Use.LeftThumbstickRight_Down())
                    {
                        Candidate_Col++;
                        if (Candidate_Col > 4)
                        {
                            Candidate_Col = 0;
                        }

                        Update_CandidateNum();
                        Change_SelectedPicture();
                        if (Candidate_State == CandidateState.In)
                        {
                            MoveOut_Candidate();
                        }
                        Change_Timer.Play();
                        Delay_Timer.Play();

                        Sound_Click1.Play(Settings.EffectLevel);
                    }
                    if (Controller_in_Use.DPadLeft_Down() || Controller_in_Use.LeftThumbstickLeft_Down())
                    {
                        Candidate_Col--;
                        if (Candidate_Col < 0)
                        {
                            Candidate_Col = 4;
                        }

                        Update_CandidateNum();
                        Change_SelectedPicture();
                        if (Candidate_State == CandidateState.In)
                        {
                            MoveOut_Candidate();
                        }
                        Change_Timer.Play();
                        Delay_Timer.Play();

                        Sound_Click1.Play(Settings.EffectLevel);
                    }
                    if (Controller_in_Use.DPadDown_Down() || Controller_in_Use.LeftThumbstickDown_Down())
                    {
                        Candidate_Row++;
                        if (Candidate_Row > 3)
                        {
                            Candidate_Row = 0;
                        }

                        Update_CandidateNum();
                        Change_SelectedPicture();
                        if (Candidate_State == CandidateState.In)
                        {
                            MoveOut_Candidate();
                        }
                        Change_Timer.Play();
                        Delay_Timer.Play();

                        Sound_Click1.Play(Settings.EffectLevel);
                    }
                    if (Controller_in_Use.DPadUp_Down() || Controller_in_Use.LeftThumbstickUp_Down())
                    {
                        Candidate_Row--;
                        if (Candidate_Row < 0)
                        {
                            Candidate_Row = 3;
                        }

                        Update_CandidateNum();
                        Change_SelectedPicture();
                        if (Candidate_State == CandidateState.In)
                        {
                            MoveOut_Candidate();
                        }
                        Change_Timer.Play();
                        Delay_Timer.Play();

                        Sound_Click1.Play(Settings.EffectLevel);
                    }

                    // Select Candidate
                    if (Controller_in_Use.A_Down() && MainGameScene.Game_Show.Match_Level == GameShow.MatchLevel.Deep)
                    {
                        if (!Candidate.AlreadyChosen)
                        {
                            Fade_to_GameMode(GameScene.GameModes.Candidate);
                            Delay_Timer.Play();

                            Sound_Pop1.Play(Settings.EffectLevel);
                        }
                        else
                        {
                            Delay_Timer.Play();

                            Sound_Dud.Play(Settings.EffectLevel);
                        }
                    }

                    // Contestant Info
                    if (Controller_in_Use.RightShoulder_Down())
                    {
                        Fade_to_GameMode(GameScene.GameModes.Contestant);

                        Delay_Timer.Play();

                        Sound_Pop1.Play(Settings.EffectLevel);
                    }

                    // Pause
                    if (Controller_in_Use.LeftShoulder_Down())
                    {
                        Fade_to_GameMode(GameScene.GameModes.Pause);

                        Delay_Timer.Play();

                        Sound_Pop1.Play(Settings.EffectLevel);
                    }

                    // Take Turn
                    if (Controller_in_Use.Start_Down())
                    {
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

        /// <summary>
        /// Stops the old picture's bounce and rewinds its timer to zero. One more Bounce call draws
        /// it at rest. The bounce then starts on the picture at CandidateNum. Previous_CandidateNum
        /// still names the shown candidate here, since it changes only in Set_SelectedCandidate.
        /// </summary>
        public void Change_SelectedPicture()
        {
            Candidate_Pictures[Previous_CandidateNum].Bounce_Timer.Stop();
            Candidate_Pictures[Previous_CandidateNum].Bounce_Timer.Set_Time(TimeSpan.FromSeconds(0));
            Candidate_Pictures[Previous_CandidateNum].Bounce();

            Candidate_Pictures[CandidateNum].Bounce_Timer.Play();
        }
        /// <summary>
        /// Slides the parts from x 400 to 1000 over 0.4 s and the name from y 250 to 450 over 0.3
        /// s, and starts the interests' pop-out. Run sets Out once MoveX_Timer reaches 0.4 s.
        /// </summary>
        public void MoveOut_Candidate()
        {
            Candidate.Set_MoveOut();
            Candidate.Parts.MoveX_Timer.Set_Limit(TimeSpan.FromSeconds(.4));
            Candidate.Parts.MoveX_Start = 400;
            Candidate.Parts.MoveX_Finish = 1000;
            Candidate.Parts.MoveX_Timer.Play();

            Candidate_Name.MoveY_Start = 250;
            Candidate_Name.MoveY_Finish = 450;
            Candidate_Name.Set_MoveOut();
            Candidate_Name.MoveY_Timer.Set_Limit(TimeSpan.FromSeconds(.3));
            Candidate_Name.MoveY_Timer.Play();

            Interests_Gui.PopOut_Timer.Play();

            Candidate_State = CandidateState.MovingOut;
        }
        /// <summary>
        /// The mirror of MoveOut_Candidate, slightly slower: parts go from 1000 to 400 over 0.5 s
        /// and the name from 450 to 250 over 0.4 s. Run sets In when the 0.5 s limit is reached.
        /// </summary>
        public void MoveIn_Candidate()
        {
            Candidate.Set_MoveIn();
            Candidate.Parts.MoveX_Timer.Set_Limit(TimeSpan.FromSeconds(.5));
            Candidate.Parts.MoveX_Start = 1000;
            Candidate.Parts.MoveX_Finish = 400;
            Candidate.Parts.MoveX_Timer.Play();

            Candidate_Name.MoveY_Start = 450;
            Candidate_Name.MoveY_Finish = 250;
            Candidate_Name.Set_MoveIn();
            Candidate_Name.MoveY_Timer.Set_Limit(TimeSpan.FromSeconds(.4));
            Candidate_Name.MoveY_Timer.Play();

            Interests_Gui.PopIn_Timer.Play();

            Candidate_State = CandidateState.MovingIn;
        }
        /// <summary>
        /// This uses the same layout as Load's i % 5 and i / 5. For example, column 3 and row 2
        /// give 3 + 10 = 13.
        /// </summary>
        public void Update_CandidateNum()
        {
            CandidateNum = Candidate_Col + Candidate_Row * 5;
        }
        /// <summary>
        /// Takes the old candidate's parts off the layer before adding the new one's, so only one
        /// candidate is drawn. Run calls this every Out frame, so the swap repeats even when the
        /// candidate is unchanged.
        /// </summary>
        public void Set_SelectedCandidate()
        {
            Candidate.Parts.Remove_from_Layer(Scene_Layer);
            Candidate = MainGameScene.Game_Show.Candidates[CandidateNum];
            Candidate.Parts.Add_to_Layer(Scene_Layer);

            Candidate_Name_Text.Set_Text(MainGameScene.Game_Show.Candidates[CandidateNum].Name);

            for (int i = 0; i < Interest_Text.Length; i++)
            {
                Interest_Text[i].Set_Text(Candidate.Personal_Info.Interest.Subject[i].ToString());
            }

            Previous_CandidateNum = CandidateNum;
        }
        /// <summary>
        /// Returns the picture frames and clears every candidate from this layer. It also
        /// re-enables their Img, which Run hides while Out.
        /// </summary>
        public override void On_End_Of_Fade()
        {
            for (int i = 0; i < Candidate_Pictures.Length; i++)
            {
                Candidate_Pictures[i].Img.Remove_Frame(MainGameScene.Game_Show.Candidates[i].Picture_Frame);
            }

            foreach (Participant candidate in MainGameScene.Game_Show.Candidates)
            {
                candidate.Parts.Remove_from_Layer(Scene_Layer);
                candidate.Parts.Img.IsActive = true;
            }
            
            // The selection is whatever the cursor is on, even if that candidate hasn't slid in
            // yet.
            MainGameScene.Game_Show.Selected_Candidate = MainGameScene.Game_Show.Candidates[CandidateNum];
            base.On_End_Of_Fade();
        }
    }
}
