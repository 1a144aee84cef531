/*
 * Reveals how compatible the contestant is with the current match maker's chosen match. Load
 * places the header, the name, the figure and both participants. Enter moves and pops them in on
 * the stages of one held Scene_Timer. Run lets the host build up while the figure flickers at
 * random, then shows the real figure, has the host read a results line picked from it and the
 * contestant react, and fades to the pot results. Exit takes everything off in turn, and the end
 * of the fade removes both participants from this menu's layer.
 */
using System;
using GameFrame;
using GameFrame.Nodes;
using GameFrame.Nodes.Elements;
using GameFrame.Nodes.Devices;

using Microsoft.Xna.Framework;

using ThePerfectMatch.Objects;
using ThePerfectMatch.Scenes;

using Colors = GameFrame.Tool.KnownColors;

namespace ThePerfectMatch.Menus
{
    internal class MatchResultsMenu : Menu
    {
        #region Fields
        GuiAction Header;
        Text Header_Text;

        GuiAction MatchMakerName;
        Text MatchMakerName_Text;

        GuiAction Compatibility;
        Text Compatibility_Text;

        /// <summary>
        /// Both come from the game show rather than this menu; they are added to Scene_Layer in
        /// Load and taken off again in On_End_Of_Fade.
        /// </summary>
        Participant Contestant;
        Participant Candidate;

        Timer Scene_Timer;

        System.Random RandomGenerator = new System.Random();
        #endregion

        public MatchResultsMenu(SceneManager scene_manager, string name)
            : base(scene_manager, name)
        {
        }

        /// <summary>
        /// The header waits above the screen and the name and figure are popped out; the
        /// contestant waits off screen left and the chosen candidate off screen right, both hidden
        /// until they move in.
        /// </summary>
        public override void Load()
        {
            base.Load();

            Header_Text = Create_Text("Match Results");
            // "Match Results" has 13 characters, and 13 at 9.5 units each gives -123.5, centring
            // it.
            Header_Text.Body.Pos = new Vector3(-123.5f, -16, 0);
            Header = new GuiAction(Settings, this, Scene_Layer, Header_Text.Body);
            Header.General_Frame.Pos = new Vector3(640, 80, 0);
            Header.MoveY_Start = -200;
            Header.MoveY_Finish = 0;
            Header.MoveY_Timer.Set_Limit(TimeSpan.FromSeconds(0.5));

            string name = MainGameScene.Game_Show.Current_MatchMaker.Name;
            MatchMakerName_Text = Create_Text(name);
            MatchMakerName_Text.Body.Pos = new Vector3(-9.5f * name.Length, -16, 0);
            MatchMakerName = new GuiAction(Settings, this, Scene_Layer, MatchMakerName_Text.Body);
            MatchMakerName.General_Frame.Pos = new Vector3(640, 140, 0);

            Compatibility_Text = Create_Text("0%");
            // The offset of 28.5 centres a three-character figure such as "55%".
            Compatibility_Text.Body.Pos = new Vector3(-28.5f, -16, 0);
            Compatibility = new GuiAction(Settings, this, Scene_Layer, Compatibility_Text.Body);
            Compatibility.General_Frame.Pos = new Vector3(640, 400, 0);

            foreach (GuiAction panel in new GuiAction[] { MatchMakerName, Compatibility })
            {
                panel.PopIn_Timer.Set_Limit(TimeSpan.FromSeconds(0.5));
                panel.PopOut_Timer.Set_Limit(TimeSpan.FromSeconds(0.5));
            }

            Contestant = MainGameScene.Game_Show.Contestant;
            Candidate = MainGameScene.Game_Show.Current_MatchMaker.ChosenMatch;
            // Both start at the same point, hidden. The MoveX values below spread them apart: the
            // contestant moves from -1000 to -300 and the candidate from 1000 to 300, ending 600
            // apart.
            foreach (Participant participant in new Participant[] { Contestant, Candidate })
            {
                participant.Parts.Add_to_Layer(Scene_Layer);
                participant.Parts.General_Frame.Pos = new Vector3(640, 420, 0);
                participant.Body.IsActive = false;
            }
            Contestant.Parts.MoveX_Start = -1000;
            Contestant.Parts.MoveX_Finish = -300;
            Candidate.Parts.MoveX_Start = 1000;
            Candidate.Parts.MoveX_Finish = 300;

            Scene_Timer = new Timer(Time_Manager);
            Scene_Timer.Set_Limit(TimeSpan.FromSeconds(1.5));
            Scene_Timer.OnLimitReach = LimitAction.Hold;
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

            // The header drops in at 1.5 s and the name pops in at 2.0 s. At 2.5 s the
            // participants slide in, the figure pops at 3.0 s, and entry completes at 4.5 s.
            if (Scene_Timer.Get_Time() == TimeSpan.FromSeconds(1.5))
            {
                Header.MoveY_Timer.Play();

                Scene_Timer.Set_Limit(TimeSpan.FromSeconds(2.0));
                Scene_Timer.Resume();
            }

            if (Scene_Timer.Get_Time() == TimeSpan.FromSeconds(2.0))
            {
                MatchMakerName.PopIn_Timer.Play();

                Scene_Timer.Set_Limit(TimeSpan.FromSeconds(2.5));
                Scene_Timer.Resume();
            }

            if (Scene_Timer.Get_Time() == TimeSpan.FromSeconds(2.5))
            {
                // The bodies stay hidden until this stage, so neither participant shows at the
                // shared start point before sliding.
                Contestant.Set_MoveInAcross();
                Contestant.Parts.MoveX_Timer.Play();
                Contestant.Body.IsActive = true;

                Candidate.Set_MoveInAcross();
                Candidate.Parts.MoveX_Timer.Play();
                Candidate.Body.IsActive = true;

                Scene_Timer.Set_Limit(TimeSpan.FromSeconds(3.0));
                Scene_Timer.Resume(); 
            }

            if (Scene_Timer.Get_Time() == TimeSpan.FromSeconds(3.0))
            {
                Compatibility.PopIn_Timer.Play();

                Scene_Timer.Set_Limit(TimeSpan.FromSeconds(4.5));
                Scene_Timer.Resume();
            }

            Header.Move_Y();

            MatchMakerName.Pop_In();

            Contestant.Parts.Move_X();
            Candidate.Parts.Move_X();

            Compatibility.Pop_In();

            if (Scene_Timer.Get_Time() == TimeSpan.FromSeconds(4.5))
            {
                Entered = true;
            }

            base.Enter();
        }

        public override void Run()
        {
            if (Init)
            {
                // The random pick sets SpokeLast, and Say_Next then speaks with the other host.
                Host_Cue.Set_Random_SpokeLast();

                Host_Cue.Say_Next(this, Settings.VoiceLevel, HostScript.Line.MakeMatchBuildup);

                Scene_Timer.Set_Limit(TimeSpan.FromSeconds(2.0));
                Scene_Timer.Play();

                Init = false;
            }

            // While the build-up line plays, the figure is replaced each frame with a random
            // number and a click. The timer holds at 2.0 s, so this carries on past 2 s for as
            // long as the host talks.
            if (Scene_Timer.Get_Time() <= TimeSpan.FromSeconds(2.0) && 
                Host_Cue.Is_Talking())
            {
                Compatibility_Text.Set_Text(Tool.Get_RandomNum(0, 100).ToString() + "%");
                Sound_Click1.Play(Settings.EffectLevel * 0.2f);
            }

            if (Scene_Timer.Get_Time() == TimeSpan.FromSeconds(2.0) &&
                Host_Cue.Is_NotTalking())
            {
                Host_Cue.Set_Random_SpokeLast();

                // Picks the results line from compatibility: 0.0 gives line 1, 0.55 gives (int)5.95
                // = 5, 1.0 gives 10, the last of HostScript.LineCount's 10.
                Host_Cue.Say_Next_Specific(this, Settings.VoiceLevel,
                    HostScript.Line.MatchResults, (int)((Candidate.Compatibility * 9) + 1));

                // The shown figure truncates: a compatibility of 0.555 shows 55%.
                Compatibility_Text.Set_Text(((int)(Candidate.Compatibility * 100)).ToString() + "%");

                Scene_Timer.Set_Limit(TimeSpan.FromSeconds(3.0));
                Scene_Timer.Resume();
            }

            // Contestant responds to compatiblity rating
            if (Scene_Timer.Get_Time() == TimeSpan.FromSeconds(3.0) &&
                Host_Cue.Is_NotTalking())
            {
                // From 0.5 up the reaction is good, at exactly 1.0 it is perfect, and below 0.5 it
                // is bad; 0.49 gives BadMatch.
                if (Candidate.Compatibility >= 0.5f)
                {
                    if (Candidate.Compatibility == 1.0f)
                    {
                        Contestant.Voice.Say(this, Settings.VoiceLevel, ParticipantScript.Line.PerfectMatch);
                    }
                    else
                    {
                        Contestant.Voice.Say(this, Settings.VoiceLevel, ParticipantScript.Line.GoodMatch);
                    }
                }
                else
                {
                    Contestant.Voice.Say(this, Settings.VoiceLevel, ParticipantScript.Line.BadMatch);
                }

                Scene_Timer.Set_Limit(TimeSpan.FromSeconds(4.0));
                Scene_Timer.Resume();
            }

            // The 4.0 s limit holds, so this check runs every frame until the contestant's line
            // has stopped.
            if (Scene_Timer.Get_Time() == TimeSpan.FromSeconds(4.0) &&
                Contestant.Voice.Is_NotTalking())
            {
                Fade_to_GameMode(GameScene.GameModes.MatchPotResults);
            }

            base.Run();
        }

        public override void Exit()
        {
            // The figure pops out first and the header rises at 0.5 s. Both participants leave at
            // 0.75 s, and the fade to the pot results starts at 1.5 s.
            if (Init)
            {
                Compatibility.PopOut_Timer.Play();

                Scene_Timer.Set_Limit(TimeSpan.FromSeconds(0.5));
                Scene_Timer.Play();

                Init = false;
            }

            if (Scene_Timer.Get_Time() == TimeSpan.FromSeconds(0.5))
            {
                Header.Set_MoveOut();
                Header.MoveY_Timer.Play();

                Scene_Timer.Set_Limit(TimeSpan.FromSeconds(0.75));
                Scene_Timer.Resume();
            }

            if (Scene_Timer.Get_Time() == TimeSpan.FromSeconds(0.75))
            {
                Contestant.Set_MoveOut();
                Contestant.Parts.MoveX_Timer.Play();

                Candidate.Set_MoveOut();
                Candidate.Parts.MoveX_Timer.Play();

                Scene_Timer.Set_Limit(TimeSpan.FromSeconds(1.5));
                Scene_Timer.Resume();
            }

            Header.Move_Y();

            Contestant.Parts.Move_X();
            Candidate.Parts.Move_X();

            Compatibility.Pop_Out();

            if (Scene_Timer.Get_Time() == TimeSpan.FromSeconds(1.5))
            {
                Fade_to_GameMode(GameScene.GameModes.MatchPotResults);
            }

            base.Exit();
        }

        /// <summary>
        /// The parts are removed only once the fade has finished, so both participants stay visible
        /// during the fade before they leave this layer.
        /// </summary>
        public override void On_End_Of_Fade()
        {
            Contestant.Parts.Remove_from_Layer(Scene_Layer);
            Candidate.Parts.Remove_from_Layer(Scene_Layer);

            base.On_End_Of_Fade();
        }
    }
}
