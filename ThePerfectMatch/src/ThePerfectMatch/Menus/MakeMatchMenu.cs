/*
 * Lets the current matchmaker pick a partner from twenty candidates, shown four at a time. Load
 * builds the header, the name, the paging help and a sliding info panel, and Enter plays them in
 * on a timetable kept by Scene_Timer. Controller_Input and Run page between the five groups: the
 * panel pops out, Set_ShownCandidates swaps the group while it is hidden, and the panel pops back
 * in. A face-button press on a candidate not yet chosen goes to Make_Match, which records the pick
 * and switches to the pause mode. Exit plays everything out and fades to the next matchmaker still
 * to pick, or to the results. The candidate list, the current matchmaker and the match records all
 * live on MainGameScene.Game_Show.
 */
using System;
using System.Collections.Generic;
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
    class MakeMatchMenu : Menu
    {
        Frame Help_Frame = new Frame();
        
        GuiAction Header;
        Text Header_Text;
        
        GuiAction Help;
        Frame Info_Frame = new Frame();
        
        Image[] Help_Choose;

        GuiAction Name;
        Text Name_Text;

        /// <summary>
        /// One frame per group of four; Set_ShownCandidates leaves only the current group's frame
        /// active.
        /// </summary>
        Frame[] Candidate_Group_Frame = new Frame[5];

        /// <summary>
        /// Indexed by candidate number, in the same order as Game_Show.Candidates: candidate i sits
        /// in group i / 4 at spot i % 4.
        /// </summary>
        Frame[] Candidate_Frame = new Frame[20];
        Frame[] Picture_Frame = new Frame[20];
        Frame[] Name_Frame = new Frame[20];

        /// <summary>
        /// The four slot positions, each carrying its button label; the candidate frames copy these
        /// positions.
        /// </summary>
        Frame[] Candidate_Spot = new Frame[4];
        Text[] Candidate_Name = new Text[20];

        GuiAction Info;

        /// <summary>
        /// The group being browsed, 0 to 4; it starts at 0 and wraps at both ends.
        /// </summary>
        int CandidateGroup;
        /// <summary>
        /// The group last loaded by Set_ShownCandidates; Run compares it with CandidateGroup to
        /// tell a page change from a finished pop-out with nothing new to show.
        /// </summary>
        int Previous_CandidateGroup;

        /// <summary>
        /// The four candidates that X, A, B and Y pick, refreshed with each group.
        /// </summary>
        Participant[] Shown_Candidates = new Participant[4];
      
        /// <summary>
        /// Paces Enter and Exit: each step waits until the time equals the current limit, then
        /// raises the limit and resumes.
        /// </summary>
        Timer Scene_Timer;

        public MakeMatchMenu(SceneManager scene_manager, String name)
            : base(scene_manager, name)
        {
        }

        /// <summary>
        /// The header and the match maker's name at the top, the paging help at the bottom. The
        /// info panel holds four spots, each labelled with the button that picks it, and five
        /// groups of four candidates (picture and name) laid over the spots; it waits off screen
        /// to the left, showing group 0.
        /// </summary>
        public override void Load()
        {
            base.Load();

            string name = MainGameScene.Game_Show.Current_MatchMaker.Name;

            Header_Text = Create_Text("Make a Match");
            Header_Text.Body.Pos = new Vector3(-114, -16, 0);
            Header = new GuiAction(Settings, this, Scene_Layer, Header_Text.Body);
            Header.General_Frame.Pos = new Vector3(640, 60, 0);

            Name_Text = Create_Text(name);
            // Centres the name at about 19 pixels per character; for example, a six-letter name
            // starts at x -57.
            Name_Text.Body.Pos = new Vector3(-9.5f * name.Length, -16, 0);
            Name = new GuiAction(Settings, this, Scene_Layer, Name_Text.Body);
            Name.General_Frame.Pos = new Vector3(640, 110, 0);

            // X, A, B and Y in the order Controller_Input picks the shown slots.
            Help_Choose = new Image[4];
            string[] buttons = { "X", "A", "B", "Y" };
            for (int i = 0; i < 4; i++)
            {
                Help_Choose[i] = new Image(Load_Texture2D("Game/Menus/MakeMatch/Help_MakeMatch_" + buttons[i]));
                Help_Choose[i].Pos_Cntr = Help_Choose[i].Scl_Cntr = new Vector3(.5f, .5f, 0);
                Help_Choose[i].Pos = new Vector3(0, 180, 0);
                Help_Choose[i].Scl = new Vector3(.5f, .5f, 1);
                Candidate_Spot[i] = new Frame();
                // Spots sit at x -375, -125, 125 and 375, 250 apart and centred on the panel.
                Candidate_Spot[i].Pos = new Vector3(-375 + 250 * i, 0, 0);
                Candidate_Spot[i].Add_Image(Help_Choose[i]);
                Info_Frame.Add_Frame(Candidate_Spot[i]);
            }

            for (int i = 0; i < 5; i++)
            {
                Candidate_Group_Frame[i] = new Frame();
                Info_Frame.Add_Frame(Candidate_Group_Frame[i]);
            }

            // Needs at least twenty entries in Game_Show.Candidates.
            for (int i = 0; i < 20; i++)
            {
                Participant candidate = MainGameScene.Game_Show.Candidates[i];

                Picture_Frame[i] = new Frame();
                // Wraps the candidate's own picture frame, so that On_End_Of_Fade can detach it
                // from this menu again.
                Picture_Frame[i].Add_Frame(candidate.Picture_Frame);

                Candidate_Name[i] = Create_Text(candidate.Name);
                Candidate_Name[i].Body.Pos = new Vector3(-9.5f * candidate.Name.Length, -16, 0);
                Name_Frame[i] = new Frame();
                Name_Frame[i].Pos = new Vector3(0, 120, 0);
                Name_Frame[i].Add_Frame(Candidate_Name[i].Body);

                Candidate_Frame[i] = new Frame();
                // Candidate 13, for example, goes in group 3 at spot 1, x -125.
                Candidate_Frame[i].Pos = Candidate_Spot[i % 4].Pos;
                Candidate_Frame[i].Add_Frame(Picture_Frame[i]);
                Candidate_Frame[i].Add_Frame(Name_Frame[i]);
                Candidate_Group_Frame[i / 4].Add_Frame(Candidate_Frame[i]);
            }

            // Enter shows the panel as it slides in.
            Info_Frame.IsActive = false;
            Info = new GuiAction(Settings, this, Scene_Layer, Info_Frame);
            Info.General_Frame.Pos = new Vector3(640, 340, 0);
            // The panel slides from 1200 pixels left of its place to its place over 0.75 s.
            Info.MoveX_Start = -1200;
            Info.MoveX_Finish = 0;
            Info.MoveX_Timer.Set_Limit(TimeSpan.FromSeconds(0.75));
            // Shows group 0 first, since CandidateGroup starts at 0.
            Set_ShownCandidates(CandidateGroup);

            Image help_ls = new Image(Load_Texture2D("Game/Menus/MakeMatch/Help_MakeMatch_LS"));
            help_ls.Pos_Cntr = new Vector3(.5f, .5f, 0);
            Help_Frame.Add_Image(help_ls);
            Help = new GuiAction(Settings, this, Scene_Layer, Help_Frame);
            Help.General_Frame.Pos = new Vector3(640, 660, 0);

            foreach (GuiAction panel in new GuiAction[] { Header, Name, Help, Info })
            {
                panel.PopIn_Timer.Set_Limit(TimeSpan.FromSeconds(0.5));
                panel.PopOut_Timer.Set_Limit(TimeSpan.FromSeconds(0.5));
            }
            // The panel slides in rather than pops: its pop-in starts done, so Run leaves it
            // shown and Controller_Input takes picks.
            Info.PopIn_Timer.Set_Time(Info.PopIn_Timer.Get_Limit());

            // Hold keeps the time at each limit, which the equality checks in Enter and Exit
            // depend on.
            Scene_Timer = new Timer(Time_Manager);
            Scene_Timer.Set_Limit(TimeSpan.FromSeconds(1.75));
            Scene_Timer.OnLimitReach = LimitAction.Hold;
        }

        public override void Update()
        {
            base.Update();
        }

        public override void Enter()
        {
            // First call only: shows the layer and starts the timetable.
            if (Init)
            {
                Scene_Layer.IsActive = true;

                Scene_Timer.Play();

                Init = false;
            }

            // Each block fires once, when the held time equals the limit set by the block before
            // it. The order is 1.75 s header, 2 s name, 2.5 s help and slide, then 3 s entered,
            // and it must match the limits set.
            if (Scene_Timer.Get_Time() == new TimeSpan(0, 0, 0, 1, 750))
            {
                Header.PopIn_Timer.Play();

                Scene_Timer.Set_Limit(new TimeSpan(0, 0, 0, 2, 0));
                Scene_Timer.Resume();
            }

            if (Scene_Timer.Get_Time() == new TimeSpan(0, 0, 0, 2, 0))
            {
                Name.PopIn_Timer.Play();

                Scene_Timer.Set_Limit(new TimeSpan(0, 0, 0, 2, 500));
                Scene_Timer.Resume();
            }

            if (Scene_Timer.Get_Time() == new TimeSpan(0, 0, 0, 2, 500))
            {
                Help.PopIn_Timer.Play();

                Info_Frame.IsActive = true;

                Info.MoveX_Timer.Play();

                Scene_Timer.Set_Limit(new TimeSpan(0, 0, 0, 3, 0));
                Scene_Timer.Resume();
            }

            // Called every frame, so each animation advances once its timer has been played above.
            Header.Pop_In();

            Name.Pop_In();

            Help.Pop_In();

            Info.Move_X();

            if (Scene_Timer.Get_Time() == new TimeSpan(0, 0, 0, 3, 0))
            {
                Entered = true;
            }

            base.Enter();
        }

        public override void Run()
        {
            if (Init)
            {
                Init = false;
            }

            // A finished pop-out with a new group pending: rewind the pop-out, load the new group
            // while the panel is hidden, then pop it back in.
            if (Info.PopOut_Timer.Get_Time() == Info.PopOut_Timer.Get_Limit())
            {
                if (CandidateGroup != Previous_CandidateGroup)
                {
                    // Stopped and rewound to zero, so that the check below and Controller_Input
                    // stop treating the panel as popping out.
                    Info.PopOut_Timer.Stop();
                    Info.PopOut_Timer.Set_Time(TimeSpan.Zero);
                    Set_ShownCandidates(CandidateGroup);
                    Info.PopIn_Timer.Play();
                }
            }

            // Advances a pop-in until it reaches its limit; Load set Info's pop-in to its limit,
            // so this runs only after a page change plays it.
            if (Info.PopIn_Timer.Get_Time() != Info.PopIn_Timer.Get_Limit())
            {
                Info.Pop_In();
            }

            // Advances a pop-out while its time is above zero.
            if (Info.PopOut_Timer.Get_Time() != TimeSpan.Zero)
            {
                Info.Pop_Out();
            }

            base.Run();
        }

        public override void Exit()
        {
            // First call: the help pops out and the panel slides 1200 pixels to the right, while
            // the header and name wait for the timer.
            if (Init)
            {
                Help.PopOut_Timer.Play();

                Info.Set_MoveOut();
                Info.MoveX_Start = 0;
                Info.MoveX_Finish = 1200;
                Info.MoveX_Timer.Play();

                Scene_Timer.Set_Limit(new TimeSpan(0, 0, 0, 1, 0));
                Scene_Timer.Play();

                Init = false;
            }

            // The header pops out at 1 s, the name at 1.25 s, and the next mode is chosen at 1.75
            // s.
            if (Scene_Timer.Get_Time() == new TimeSpan(0, 0, 0, 1, 0))
            {
                Header.PopOut_Timer.Play();

                Scene_Timer.Set_Limit(new TimeSpan(0, 0, 0, 1, 250));
                Scene_Timer.Resume();
            }

            if (Scene_Timer.Get_Time() == new TimeSpan(0, 0, 0, 1, 250))
            {
                Name.PopOut_Timer.Play();

                Scene_Timer.Set_Limit(new TimeSpan(0, 0, 0, 1, 750));
                Scene_Timer.Resume();
            }
            
            Header.Pop_Out();

            Name.Pop_Out();

            Help.Pop_Out();

            Info.Move_X();

            if (Scene_Timer.Get_Time() == new TimeSpan(0, 0, 0, 1, 750))
            {
                MatchMaker next_matchmaker = null;

                // Takes the first matchmaker, in Active_MatchMakers order, who voted Yes and has
                // no match yet; Make_Match set MatchMade on the current one, so the one who just
                // picked is skipped.
                foreach (MatchMaker matchmaker in MainGameScene.Game_Show.Active_MatchMakers)
                {
                    if (matchmaker.MakeMatch == MatchMaker.MakeMatchState.Yes && matchmaker.MatchMade == false )
                    {
                        next_matchmaker = matchmaker;
                        break;
                    }
                }

                if (next_matchmaker != null)
                {
                    MainGameScene.Game_Show.Current_MatchMaker = next_matchmaker;
                    // Another pick round, now for that matchmaker.
                    Fade_to_GameMode(GameScene.GameModes.MatchUpStart);
                }
                else
                {
                    // Every matchmaker who voted Yes has picked.
                    Fade_to_GameMode(GameScene.GameModes.MatchResults);
                }

                // Moves the limit past 1.75 s, so this block does not fire again.
                Scene_Timer.Set_Limit(new TimeSpan(0, 0, 0, 2, 0));
                Scene_Timer.Resume();
            }

            base.Exit();
        }

        public override void Controller_Input()
        {
            // Input counts only while the panel is fully popped in and not popping out, so a page
            // change finishes before the next page change or pick.
            if (Info.PopIn_Timer.Get_Time() == Info.PopIn_Timer.Get_Limit() && Info.PopOut_Timer.Get_Time() == TimeSpan.Zero)
            {
                // Reads the current matchmaker's own controller, so only that player pages and
                // picks.
                if (MainGameScene.Game_Show.Current_MatchMaker.Player_Info.Controller.DPadLeft_Down() || MainGameScene.Game_Show.Current_MatchMaker.Player_Info.Controller.LeftThumbstickLeft_Down())
                {
                    // Left from group 0 wraps to 4; right from group 4 wraps to 0.
                    CandidateGroup -= 1;
                    if (CandidateGroup < 0)
                    {
                        CandidateGroup = 4;
                    }

                    // Starts the pop-out; Run loads the new group once it finishes.
                    Info.PopOut_Timer.Play();
                }

                if (MainGameScene.Game_Show.Current_MatchMaker.Player_Info.Controller.DPadRight_Down() || MainGameScene.Game_Show.Current_MatchMaker.Player_Info.Controller.LeftThumbstickRight_Down())
                {
                    CandidateGroup += 1;
                    if (CandidateGroup > 4)
                    {
                        CandidateGroup = 0;
                    }

                    Info.PopOut_Timer.Play();
                }

                // A pick, whether taken or refused, plays Delay_Timer, and no further pick is read
                // until the timer is back at zero.
                if (Delay_Timer.Get_Time() == TimeSpan.Zero)
                {
                    // The else-if chain takes one button per frame, X first; X, A, B and Y pick
                    // slots 0 to 3.
                    if (MainGameScene.Game_Show.Current_MatchMaker.Player_Info.Controller.X_Down())
                    {
                        // A candidate already chosen by another matchmaker gets the dud sound and
                        // no match.
                        if (Shown_Candidates[0].AlreadyChosen == false)
                        {
                            Make_Match(Shown_Candidates[0]);
                            
                            Delay_Timer.Play();

                            Sound_Pop1.Play(Settings.EffectLevel);
                        }
                        else
                        {
                            Delay_Timer.Play();
                            Sound_Dud.Play(Settings.EffectLevel);
                        }
                    }

                    else if (MainGameScene.Game_Show.Current_MatchMaker.Player_Info.Controller.A_Down())
                    {
                        if (Shown_Candidates[1].AlreadyChosen == false)
                        {
                            Make_Match(Shown_Candidates[1]);

                            Delay_Timer.Play();

                            Sound_Pop1.Play(Settings.EffectLevel);
                        }
                        else
                        {
                            Delay_Timer.Play();
                            Sound_Dud.Play(Settings.EffectLevel);
                        }
                    }

                    else if (MainGameScene.Game_Show.Current_MatchMaker.Player_Info.Controller.B_Down())
                    {
                        if (Shown_Candidates[2].AlreadyChosen == false)
                        {
                            Make_Match(Shown_Candidates[2]);

                            Delay_Timer.Play();

                            Sound_Pop1.Play(Settings.EffectLevel);
                        }
                        else
                        {
                            Delay_Timer.Play();
                            Sound_Dud.Play(Settings.EffectLevel);
                        }
                    }

                    else if (MainGameScene.Game_Show.Current_MatchMaker.Player_Info.Controller.Y_Down())
                    {
                        if (Shown_Candidates[3].AlreadyChosen == false)
                        {                          
                            Make_Match(Shown_Candidates[3]);

                            Delay_Timer.Play();

                            Sound_Pop1.Play(Settings.EffectLevel);
                        }
                        else
                        {
                            Delay_Timer.Play();
                            Sound_Dud.Play(Settings.EffectLevel);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Records the pick on the current matchmaker and moves it from undecided to decided. It
        /// adds the candidate to the chosen list, greys it out so no one picks it again, saves,
        /// and starts the exit, which goes on to the next Yes voter or to the results.
        /// </summary>
        public void Make_Match(Participant candidate)
        {
            // Set first, so that Exit's search for the next matchmaker skips this one.
            MainGameScene.Game_Show.Current_MatchMaker.MatchMade = true;
            MainGameScene.Game_Show.Current_MatchMaker.ChosenMatch = candidate;
            // The result is the candidate's compatibility, stored before
            // Determine_MatchPotWinnings, which is handed the matchmaker.
            MainGameScene.Game_Show.Current_MatchMaker.MatchResult = candidate.Compatibility;
            MainGameScene.Game_Show.Determine_MatchPotWinnings(MainGameScene.Game_Show.Current_MatchMaker);
            MainGameScene.Game_Show.UnDecided_MatchMakers.Remove(MainGameScene.Game_Show.Current_MatchMaker);
            MainGameScene.Game_Show.Decided_MatchMakers.Add(MainGameScene.Game_Show.Current_MatchMaker);

            // Exact float comparison: only a compatibility of exactly 1.0 counts as the perfect
            // match.
            if (candidate.Compatibility == 1.0f)
            {
                MainGameScene.Game_Show.Found_PerfectMatch();
            }

            MainGameScene.Game_Show.Chosen_Candidates.Add(candidate);
            candidate.Choose();
            // Saved after every field above has been set, so the saved data carries the chosen
            // candidate and the result.
            MainGameScene.Game_Show.Save_Match_Data(MainGameScene.Game_Show.Current_MatchMaker);
            Switch_to_GameMode(GameScene.GameModes.Pause);
        }

        public void Set_ShownCandidates(int group)
        {
            for (int i = 0; i < 4; i++)
            {
                // Group 2, for example, fills the slots with candidates 8 to 11.
                Shown_Candidates[i] = MainGameScene.Game_Show.Candidates[(group * 4) + i];
            }

            for (int i = 0; i < 5; i++)
            {
                Candidate_Group_Frame[i].IsActive = false;
            }

            // The group must be 0 to 4; any other value is out of range for these arrays.
            Candidate_Group_Frame[group].IsActive = true;
            // Records CandidateGroup rather than the group argument; the callers pass
            // CandidateGroup, so the two match.
            Previous_CandidateGroup = CandidateGroup;
        }

        public override void On_End_Of_Fade()
        {
            for (int i = 0; i < 20; i++)
            {
                // Detaches each candidate's own picture frame from this menu's wrapper, so the
                // Participant's frame is no longer held by this menu.
                Picture_Frame[i].Remove_Frame(MainGameScene.Game_Show.Candidates[i].Picture_Frame);
            }

            base.On_End_Of_Fade();
        }
    }
}
