/*
 * Runs the interview screen of a game-show turn. The candidate picked earlier is questioned about
 * another candidate, chosen with left and right. Each of the four face buttons asks about one
 * personality trait for CurrentCost match points. Load builds the panels as GuiActions, Enter
 * staggers their entrance off a single held timer, and Run swaps the asked-about picture and plays
 * the answer panel. Ask_Question sets GiveAnswer_State, Show_Answer turns it into a slide in, a
 * hold and a slide out, and input stays locked until the panel is out again. The shoulder buttons
 * and Start fade to other game modes.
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
    class CandidateMenu : Menu
    {
        /// <summary>
        /// Phases of the answer panel's slide; only Out lets input through and lets a new answer
        /// start.
        /// </summary>
        enum AnswerState { MovingIn, In, MovingOut, Out }
        /// <summary>
        /// Which answer is waiting to be shown; NotAsked means none, and Show_Answer sets it back
        /// to that once the panel is out again.
        /// </summary>
        enum GiveAnswerState { NotAsked, Yes, No, Unknown }

        GuiAction Name;
        Text Name_Text;
        GuiAction Help;
        Frame Desc_Frame = new Frame();
        GuiAction Description;
        Image Desc_Is;
        Image Desc_Questions;
        Image Desc_ChangeCandidate;
        AnswerState Answer_State = AnswerState.Out;
        Frame Answer_Frame = new Frame();
        GuiAction Answer;
        Image Answered_Yes;
        Image Answered_No;
        Image Answered_Unknown;
        GiveAnswerState GiveAnswer_State;
        Frame Info_Frame = new Frame();
        GuiAction Info;
        Text Question_Text;
        Text Cost_Text;
        /// <summary>
        /// Match points each question takes; Load sets it to 2.
        /// </summary>
        int CurrentCost;
        /// <summary>
        /// The interviewed candidate, taken from the game show's selection; the input code steps
        /// Candidate_Num past its index.
        /// </summary>
        Participant Candidate;
        Frame Candidate_in_Question_Frame = new Frame();
        /// <summary>
        /// One wrapper frame per candidate index 0 to 19, so the question panel can swap whole
        /// pictures; Load and On_End_Of_Fade assume Game_Show.Candidates has at least 20 entries.
        /// </summary>
        Frame[] Candidate_in_Question_Picture = new Frame[20];
        Text Candidate_in_Question_Name;
        int Old_Question_Num = 1;
        /// <summary>
        /// Index whose picture is currently in Candidate_in_Question_Frame; Run compares it with
        /// Candidate_Num to spot a change.
        /// </summary>
        int Old_Candidate_Num = 2;
        GuiAction MatchMakerInfo;
        Text MatchMakerInfo_Text;
        /// <summary>
        /// Drives the staged entrance in Enter and is restarted with a 3 second limit in Run.
        /// </summary>
        Timer Scene_Timer;
        Timer Answer_Timer;
        /// <summary>
        /// 0 to 3, set by a face button just before Ask_Question; it picks the trait Is_Trait_Yes
        /// reads.
        /// </summary>
        int Question_Num;
        /// <summary>
        /// Index of the candidate being asked about; it starts at 0 and the input code keeps it
        /// within 0 to 19.
        /// </summary>
        int Candidate_Num;

        public CandidateMenu(SceneManager scene_manager, string name) : base(scene_manager, name)
        {

        }

        /// <summary>
        /// The interviewed candidate (the one picked on the select screen) stands on the right with
        /// the name below; on the left the info panel shows the candidate asked about, with the
        /// cost, over the description of the questions. Answers slide across the middle.
        /// </summary>
        public override void Load()
        {
            base.Load();

            MainGameScene.Game_Show.GameShow_State = GameShow.GameShowState.Candidate;
            CurrentCost = 2;

            Candidate = MainGameScene.Game_Show.Selected_Candidate;
            // The interviewee's parts join this scene's layer here and leave it in On_End_Of_Fade;
            // once Enter plays their timer they slide from X 1000 to 400.
            Candidate.Parts.Add_to_Layer(Scene_Layer);
            Candidate.Parts.General_Frame.Pos = new Vector3(640, 380, 0);
            Candidate.Set_MoveIn();
            Candidate.Parts.MoveX_Start = 1000;
            Candidate.Parts.MoveX_Finish = 400;
            // Hidden until Enter reaches 1.5 seconds, when the slide starts.
            Candidate.Body.IsActive = false;

            Name_Text = Create_Text(Candidate.Name);
            Name_Text.Body.Pos = new Vector3(-80, -16, 0);
            Name = new GuiAction(Settings, this, Scene_Layer, Name_Text.Body);
            // Z 30 puts the name in front of the participant's parts.
            Name.General_Frame.Pos = new Vector3(1040, 380, 30);
            Name.MoveY_Start = 450;
            Name.MoveY_Finish = 250;
            Name.MoveY_Timer.Set_Limit(TimeSpan.FromSeconds(0.4));

            // Shows the matchmaker as name, two spaces, a colon, then the balance followed by MP;
            // Ask_Question rebuilds the same string after each charge.
            MatchMakerInfo_Text = Create_Text(MainGameScene.Game_Show.Current_MatchMaker.Name + "  :  " + MainGameScene.Game_Show.Current_MatchMaker.MatchPoints + " MP");
            MatchMakerInfo_Text.Body.Pos = new Vector3(-150, -16, 0);
            MatchMakerInfo = new GuiAction(Settings, this, Scene_Layer, MatchMakerInfo_Text.Body);
            MatchMakerInfo.General_Frame.Pos = new Vector3(200, 50, 0);

            // Every candidate's picture waits in its own frame; Change_Candidate shows one.
            for (int index = 0; index < 20; index++)
            {
                Candidate_in_Question_Picture[index] = new Frame();
                Candidate_in_Question_Picture[index].Add_Frame(MainGameScene.Game_Show.Candidates[index].Picture_Frame);
            }
            // Candidate_Num starts at 0; if the interviewee sits at index 0 the panel opens on
            // index 1 instead, so no one is asked about themselves.
            if (MainGameScene.Game_Show.Candidates[Candidate_Num].Equals(Candidate))
            {
                Candidate_Num++;
            }
            Candidate_in_Question_Frame.Scl = new Vector3(.75f, .75f, 1);
            Candidate_in_Question_Name = Create_Text("");
            Candidate_in_Question_Name.Body.Pos = new Vector3(-80, 80, 0);
            // Puts the first asked-about picture and name in place and sets Old_Candidate_Num to
            // match, so Run leaves them alone until the player changes candidate.
            Change_Candidate();

            Question_Text = Create_Text("Ask " + Candidate.Name + " about:");
            Question_Text.Body.Pos = new Vector3(-200, -140, 0);
            Cost_Text = Create_Text("Cost: " + CurrentCost + " MP");
            Cost_Text.Body.Pos = new Vector3(-80, 115, 0);
            Info_Frame.Add_Frame(Question_Text.Body);
            Info_Frame.Add_Frame(Candidate_in_Question_Frame);
            Info_Frame.Add_Frame(Candidate_in_Question_Name.Body);
            Info_Frame.Add_Frame(Cost_Text.Body);
            Info = new GuiAction(Settings, this, Scene_Layer, Info_Frame);
            Info.General_Frame.Pos = new Vector3(430, 250, 0);

            Desc_Is = new Image(Load_Texture2D("Game/Menus/Candidate/Desc_Is"));
            Desc_Questions = new Image(Load_Texture2D("Game/Menus/Candidate/Desc_Questions"));
            Desc_ChangeCandidate = new Image(Load_Texture2D("Game/Menus/Candidate/Desc_ChangeCandidate"));
            Desc_Is.Pos = new Vector3(-210, -50, 0);
            Desc_Questions.Pos = new Vector3(210, -50, 0);
            Desc_ChangeCandidate.Pos = new Vector3(0, 50, 0);
            foreach (Image desc in new Image[] { Desc_Is, Desc_Questions, Desc_ChangeCandidate })
            {
                desc.Pos_Cntr = new Vector3(.5f, .5f, 0);
                Desc_Frame.Add_Image(desc);
            }
            Description = new GuiAction(Settings, this, Scene_Layer, Desc_Frame);
            Description.General_Frame.Pos = new Vector3(430, 510, 0);

            Help = Create_Gui(Scene_Layer, "Game/Menus/Help_ContestantCandidate", 640, 670);

            // These four pop in during Enter, each over a 0.5 second timer.
            foreach (GuiAction panel in new GuiAction[] { MatchMakerInfo, Info, Description, Help })
            {
                panel.PopIn_Timer.Set_Limit(TimeSpan.FromSeconds(0.5));
            }

            // Show_Answer picks one image and slides the panel across, off screen on both sides.
            Answer = Create_Answer(Answer_Frame, out Answered_Yes, out Answered_No, out Answered_Unknown);

            // Hold keeps the time at the limit, which Enter tests for at each stage; the first
            // stage is at 1.5 seconds.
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
            // On the first call of this phase the layer is shown and the stage timer starts, once
            // only.
            if (Init)
            {
                Scene_Layer.IsActive = true;

                Scene_Timer.Play();

                Init = false;
            }

            // Each block fires when the held timer sits at the current limit: it starts one
            // animation, raises the limit and resumes. The stages therefore run in order: at 1.5 s
            // the interviewee slides in, at 2 s the name rises, at 2.25 s the matchmaker panel
            // pops in with the greeting, at 2.5 s the info, at 2.75 s the description, at 3 s the
            // help, and at 3.5 s the entrance is done.
            if (Scene_Timer.Get_Time() == TimeSpan.FromSeconds(1.5))
            {
                Candidate.Parts.MoveX_Timer.Play();
                Candidate.Body.IsActive = true;

                Scene_Timer.Set_Limit(TimeSpan.FromSeconds(2));
                Scene_Timer.Resume();
            }

            if (Scene_Timer.Get_Time() == TimeSpan.FromSeconds(2))
            {
                Name.MoveY_Timer.Play();
                
                Scene_Timer.Set_Limit(TimeSpan.FromSeconds(2.25));
                Scene_Timer.Resume();
            }

            if (Scene_Timer.Get_Time() == TimeSpan.FromSeconds(2.25))
            {
                MatchMakerInfo.PopIn_Timer.Play();

                Candidate.Voice.Say(this, Settings.VoiceLevel, ParticipantScript.Line.Greeting);

                Scene_Timer.Set_Limit(TimeSpan.FromSeconds(2.5));
                Scene_Timer.Resume();
            }

            if (Scene_Timer.Get_Time() == TimeSpan.FromSeconds(2.5))
            {
                Info.PopIn_Timer.Play();

                Scene_Timer.Set_Limit(TimeSpan.FromSeconds(2.75));
                Scene_Timer.Resume();
            }

            if (Scene_Timer.Get_Time() == TimeSpan.FromSeconds(2.75))
            {
                Description.PopIn_Timer.Play();

                Scene_Timer.Set_Limit(TimeSpan.FromSeconds(3));
                Scene_Timer.Resume();
            }

            if (Scene_Timer.Get_Time() == TimeSpan.FromSeconds(3))
            {
                Help.PopIn_Timer.Play();

                Scene_Timer.Set_Limit(TimeSpan.FromSeconds(3.5));
                Scene_Timer.Resume();
            }


            // Every animation is advanced each frame, even before its timer plays; Pop_In keeps
            // unplayed panels at their PopIn_Start scale until their turn.
            Candidate.Parts.Move_X();
            Name.Move_Y();
            MatchMakerInfo.Pop_In();
            Info.Pop_In();
            Description.Pop_In();
            Help.Pop_In();

            // Entered is set only after the help panel's 0.5 second pop, which starts at 3 s, has
            // run its course.
            if (Scene_Timer.Get_Time() == TimeSpan.FromSeconds(3.5))
            {
                Entered = true;
            }

            base.Enter();
        }

        public override void Run()
        {
            // The first call of the run phase restarts the scene timer with a 3 second limit.
            if (Init)
            {
                Scene_Timer.Set_Limit(TimeSpan.FromSeconds(3));
                Scene_Timer.Play();

                Init = false;
            }

            // Controller_Input only changes Candidate_Num; the picture and name follow here on the
            // next Run.
            if (Candidate_Num != Old_Candidate_Num)
            {
                Change_Candidate();
            }

            // Show_Answer advances the answer state machine, then Move_X applies the panel's slide
            // for this frame.
            Show_Answer();
            Answer.Move_X();

            base.Run();
        }

        public override void Exit()
        {
            if (Init)
            {
                
                Init = false;
            }
            
            base.Exit();
        }

        public override void Controller_Input()
        {
            // Input is taken only while no answer is on screen and the delay timer is at zero.
            // Each accepted press plays Delay_Timer, which blocks further presses while its time
            // is not zero.
            if (Answer_State == AnswerState.Out && Delay_Timer.Get_Time() == TimeSpan.FromSeconds(0))
            {
                #region Question Candidate Toggle

                if (Controller_in_Use.DPadLeft_Down() || Controller_in_Use.LeftThumbstickLeft_Down())
                {
                    // Left steps back, wrapping from 0 to 19, and skips the interviewee with one
                    // more step. For example, with the interviewee at 0 and Candidate_Num at 1, it
                    // becomes 0, which matches, so it becomes -1, and the check below turns that
                    // into 19.
                    Candidate_Num--;
                    if (Candidate_Num < 0)
                    {
                        Candidate_Num = 19;
                    }
                    if (MainGameScene.Game_Show.Candidates[Candidate_Num].Equals(Candidate))
                    {
                        Candidate_Num--;
                    }
                    Delay_Timer.Play();
                    Sound_Click1.Play(Settings.EffectLevel);
                }

                if (Controller_in_Use.DPadRight_Down() || Controller_in_Use.LeftThumbstickRight_Down())
                {
                    // Right mirrors this: with the interviewee at 19 and Candidate_Num at 18, it
                    // goes to 19, then 20, then 0 below.
                    Candidate_Num++;
                    if (Candidate_Num > 19)
                    {
                        Candidate_Num = 0;
                    }
                    if (MainGameScene.Game_Show.Candidates[Candidate_Num].Equals(Candidate))
                    {
                        Candidate_Num++;
                    }
                    Delay_Timer.Play();
                    Sound_Click2.Play(Settings.EffectLevel);
                }

                // Catches the skip stepping past either end. The wrapped index cannot be the
                // interviewee, because the skip only overflows when the interviewee sits at the
                // end just passed.
                if (Candidate_Num > 19)
                {
                    Candidate_Num = 0;
                }
                if (Candidate_Num < 0)
                {
                    Candidate_Num = 19;
                }

                #endregion

                #region Action Ask Questions

                // B, Y, X and A ask questions 0 to 3, which Is_Trait_Yes reads as Outgoing,
                // Sociable, Perceptive and Attentive. Each button is checked on its own, and
                // Ask_Question charges for every question it answers.
                if (Controller_in_Use.B_Down())
                {
                    Question_Num = 0;
                    Ask_Question();
                    Delay_Timer.Play();
                }
                if (Controller_in_Use.Y_Down())
                {
                    Question_Num = 1;
                    Ask_Question();
                    Delay_Timer.Play();
                }
                if (Controller_in_Use.X_Down())
                {
                    Question_Num = 2;
                    Ask_Question();
                    Delay_Timer.Play();
                }
                if (Controller_in_Use.A_Down())
                {
                    Question_Num = 3;
                    Ask_Question();
                    Delay_Timer.Play();
                }


                #endregion

                #region Tab Show

                // The right shoulder returns to candidate select and the left shoulder opens
                // pause, both by fading.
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

                // Start ends the matchmaker's turn: the turn is marked taken, then the round ends
                // if No_Turns_Left reports true; otherwise the next turn starts.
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

                #endregion
            }
            
        }

        /// <summary>
        /// When the matchmaker can pay, it sets GiveAnswer_State and charges CurrentCost; otherwise
        /// it plays the dud sound and charges nothing. Show_Answer picks up the state on the next
        /// Run.
        /// </summary>
        public void Ask_Question()
        {
            // Paying exactly the cost is allowed: 2 MP with a cost of 2 leaves 0.
            if (MainGameScene.Game_Show.Current_MatchMaker.MatchPoints >= CurrentCost)
            {
                // An answer comes only if the interviewee is Attentive and either the asked-about
                // candidate is Outgoing or the interviewee is Sociable; otherwise the answer is
                // Unknown. A Perceptive interviewee answers truly; any other gives the opposite of
                // the truth.
                if (Candidate.Personal_Info.Personality.Attentive == PersonalityTraits.HasTrait.Yes)
                {
                    if (MainGameScene.Game_Show.Candidates[Candidate_Num].Personal_Info.Personality.Outgoing == PersonalityTraits.HasTrait.Yes || Candidate.Personal_Info.Personality.Sociable == PersonalityTraits.HasTrait.Yes)
                    {
                        if (Candidate.Personal_Info.Personality.Perceptive == PersonalityTraits.HasTrait.Yes)
                        {
                            if (Is_Trait_Yes(Question_Num) == true)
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
                            // Not Perceptive, so the answer is inverted: a trait the candidate has
                            // is answered No.
                            if (Is_Trait_Yes(Question_Num) == true)
                            {
                                Answer_No();
                            }
                            else
                            {
                                Answer_Yes();
                            }
                        }
                    }
                    else
                    {
                        Answer_Unknown();
                    }
                }
                else
                {
                    Answer_Unknown();
                }

                // The charge applies to Unknown answers too, and the text is rebuilt with the new
                // balance; for example, 5 MP becomes 3 MP.
                MainGameScene.Game_Show.Current_MatchMaker.MatchPoints -= CurrentCost;
                MatchMakerInfo_Text.Set_Text(MainGameScene.Game_Show.Current_MatchMaker.Name + "  :  " + MainGameScene.Game_Show.Current_MatchMaker.MatchPoints + " MP");
            }
            else
            {
                Sound_Dud.Play(Settings.EffectLevel);
            }
        }
        /// <summary>
        /// Maps questions 0 to 3 to the asked-about candidate's Outgoing, Sociable, Perceptive and
        /// Attentive traits; the result is true only for HasTrait.Yes, and any other number gives
        /// false.
        /// </summary>
        public bool Is_Trait_Yes(int question_num)
        {
            switch (Question_Num)
            {
                case 0:
                    if (MainGameScene.Game_Show.Candidates[Candidate_Num].Personal_Info.Personality.Outgoing == PersonalityTraits.HasTrait.Yes)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                case 1:
                    if (MainGameScene.Game_Show.Candidates[Candidate_Num].Personal_Info.Personality.Sociable == PersonalityTraits.HasTrait.Yes)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                case 2:
                    if (MainGameScene.Game_Show.Candidates[Candidate_Num].Personal_Info.Personality.Perceptive == PersonalityTraits.HasTrait.Yes)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                case 3:
                    if (MainGameScene.Game_Show.Candidates[Candidate_Num].Personal_Info.Personality.Attentive == PersonalityTraits.HasTrait.Yes)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                default:
                    return false;
            }
        }
        /// <summary>
        /// Yes and No also play the interviewee's spoken answer.
        /// </summary>
        public void Answer_Yes()
        {
            GiveAnswer_State = GiveAnswerState.Yes;
            Candidate.Voice.Say(this, Settings.VoiceLevel, ParticipantScript.Line.AnswerYes);
        }
        public void Answer_No()
        {
            GiveAnswer_State = GiveAnswerState.No;
            Candidate.Voice.Say(this, Settings.VoiceLevel, ParticipantScript.Line.AnswerNo);
        }
        /// <summary>
        /// Unknown plays no voice line; only the answer image shows it.
        /// </summary>
        public void Answer_Unknown()
        {
            GiveAnswer_State = GiveAnswerState.Unknown;
        }
        /// <summary>
        /// Swaps the asked-about picture: it removes the wrapper for Old_Candidate_Num, adds the
        /// one for Candidate_Num, updates the name and records the new index, so Run stops calling
        /// it.
        /// </summary>
        public void Change_Candidate()
        {
            Candidate_in_Question_Frame.Remove_Frame(Candidate_in_Question_Picture[Old_Candidate_Num]);
            Candidate_in_Question_Frame.Add_Frame(Candidate_in_Question_Picture[Candidate_Num]);
            Candidate_in_Question_Name.Set_Text(MainGameScene.Game_Show.Candidates[Candidate_Num].Name);
            
            Old_Candidate_Num = Candidate_Num;
        }
        /// <summary>
        /// Called on every Run. A pending answer starts the slide only while the panel is Out, and
        /// input stays locked until it is Out again, so a new answer never replaces one mid-slide.
        /// The cycle is Out, MovingIn from X -1000 to 0, In for Answer_Timer's 1.5 s, MovingOut to
        /// 1000, then Out.
        /// </summary>
        public void Show_Answer()
        {
            if (Answer_State == AnswerState.Out && GiveAnswer_State != GiveAnswerState.NotAsked)
            {
                // Only the image for the given answer is turned on; the other two are turned off,
                // since one may still be active from the previous answer.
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

                Answer.MoveX_Start = -1000;
                Answer.MoveX_Finish = 0;
                Answer.Set_MoveIn();
                Answer_State = AnswerState.MovingIn;
                Answer.MoveX_Timer.Play();
            }

            // This check runs before the arrival check below, so on the frame Answer_Timer is
            // played the state is still MovingIn and the zero time is not mistaken for the end of
            // the hold.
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

            // MoveX_Timer holds at its limit, so this is reached on every frame after a slide
            // ends; the state checks make it act once per slide end. A finished slide in starts
            // the hold, and a finished slide out clears the answer.
            if (Answer.MoveX_Timer.Get_Time() == Answer.MoveX_Timer.Get_Limit())
            {
                if (Answer_State == AnswerState.MovingIn)
                {
                    Answer_Timer.Play();
                    Answer_State = AnswerState.In;
                }
                if (Answer_State == AnswerState.MovingOut)
                {
                    Answer_State = AnswerState.Out;
                    GiveAnswer_State = GiveAnswerState.NotAsked;
                }
            }
        }

        /// <summary>
        /// At the end of a fade, the interviewee's parts leave the layer and each candidate's
        /// Picture_Frame is detached from its wrapper, since those frames belong to the game show's
        /// candidates.
        /// </summary>
        public override void On_End_Of_Fade()
        {
            Candidate.Parts.Remove_from_Layer(Scene_Layer);
            for (int index = 0; index < 20; index++)
            {
                Candidate_in_Question_Picture[index].Remove_Frame(MainGameScene.Game_Show.Candidates[index].Picture_Frame);
            }
            base.On_End_Of_Fade();
        }
    }
}
