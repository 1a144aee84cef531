/*
 * Plays single turns by jumping straight into a show at a given mode and match level, then
 * pressing pad buttons and waiting on the menus' private state fields. Field reads fields by
 * reflection, and Menu looks the scene up by name on every call. Until_State compares a field's
 * text, so states can be named as strings. The tests check the points left, which answer images
 * light up and the colours set, and the deep test restores trial mode afterwards.
 */
using System;
using System.Reflection;
using GameFrame.Nodes.Elements;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using ThePerfectMatch.Objects;
using ThePerfectMatch.Scenes;
using Xunit;

namespace Tests.Game;

public class TurnTests
{
    static T Field<T>(object owner, string name)
    {
        // Both public and non-public instance fields are searched, so Entered, the states and the
        // answer images are found whatever their access.
        return (T)owner.GetType().GetField(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
    }

    /// <summary>
    /// The scene is found anew on each call, since menus are built and removed as modes change.
    /// </summary>
    static object Menu(ShowRunner show, string name) => show.Scene_Manager.Find_Scene(name);

    /// <summary>
    /// Holds the right stick along X, then lets go.
    /// </summary>
    static void Right_Stick_X(ShowRunner show, VirtualPad pad, float x)
    {
        pad.Right_Stick(x, 0);
        // Three frames held and three released give the game one push followed by its release.
        show.Frames(3);
        pad.Right_Stick(0, 0);
        show.Frames(3);
    }

    static void Until_State(ShowRunner show, string menu, string field, string state)
    {
        // ToString turns a state value into its name, so states are given as strings such as In or
        // Out.
        show.Until(() => Field<object>(Menu(show, menu), field).ToString() == state, 300, menu + " " + field + " " + state);
    }

    [Fact]
    public void Shallow_turn_browses_tags_asks_the_contestant_pauses_and_ends_with_Start()
    {
        using ShowRunner show = ShowRunner.At_Main(out VirtualPad pad);
        show.Jump_Into_Show(GameScene.GameModes.CandidateSelect, GameShow.MatchLevel.Shallow);
        GameShow game_show = show.Game_Scene.Game_Show;
        MatchMaker maker = game_show.Current_MatchMaker;
        game_show.Give_MatchPoints();
        Until_State(show, "CandidateSelectMenu", "Candidate_State", "In");
        show.Screenshot("turn_candidate_select");

        show.Press(pad, Buttons.DPadRight);
        // CandidateNum changes as soon as the press is read, so it is checked before the new card
        // settles in.
        Assert.Equal(1, Field<int>(Menu(show, "CandidateSelectMenu"), "CandidateNum"));
        Until_State(show, "CandidateSelectMenu", "Candidate_State", "In");
        // A full right push on the right stick sets the maker's colour for candidate 1 to pure
        // red, while the candidate's own framing keeps no green.
        Right_Stick_X(show, pad, 1);
        Assert.Equal((1f, 0f, 0f), (maker.CandidateColors[1].r, maker.CandidateColors[1].g, maker.CandidateColors[1].b));
        Assert.Equal(0f, game_show.Candidates[1].Framing.Color.g);

        show.Press(pad, Buttons.RightShoulder);
        show.Until_Mode(GameScene.GameModes.Contestant);
        show.Until(() => Field<bool>(Menu(show, "ContestantMenu"), "Entered"), 300, "contestant entered");
        // The first question is "Small Physique?".
        show.Press(pad, Buttons.A);
        Until_State(show, "ContestantMenu", "Answer_State", "In");
        show.Screenshot("turn_contestant");
        // 23 is the maker's point total after the one question.
        Assert.Equal(23, maker.MatchPoints);
        // The lit answer image follows the contestant's real physique: Yes only when it is Small,
        // No otherwise.
        bool small = game_show.Contestant.Personal_Info.Appearance.Physique == Appearances.PhysiqueType.Small;
        Assert.Equal(small, Field<Image>(Menu(show, "ContestantMenu"), "Answered_Yes").IsActive);
        Assert.Equal(!small, Field<Image>(Menu(show, "ContestantMenu"), "Answered_No").IsActive);
        Until_State(show, "ContestantMenu", "Answer_State", "Out");

        show.Press(pad, Buttons.RightShoulder);
        show.Until_Mode(GameScene.GameModes.CandidateSelect);
        Until_State(show, "CandidateSelectMenu", "Candidate_State", "In");
        show.Press(pad, Buttons.LeftShoulder);
        show.Until_Mode(GameScene.GameModes.Pause);
        show.Until(() => Field<bool>(Menu(show, "PauseMenu"), "Entered"), 300, "pause entered");
        show.Frames(30);
        show.Screenshot("turn_pause");
        show.Press(pad, Buttons.B);
        show.Until_Mode(GameScene.GameModes.CandidateSelect);

        Until_State(show, "CandidateSelectMenu", "Candidate_State", "In");
        // RoundEndMenu is not built yet: stop once the fade out to it starts.
        pad.Hold(Buttons.Start, true);
        show.Until(() => show.Game_Scene.Next_GameMode == GameScene.GameModes.RoundEnd && show.Game_Scene.Transition_Status == GameScene.TransitionStatus.FadingOut, 60, "round end");
        Assert.True(maker.TakenTurn);
    }

    [Fact]
    public void Interests_asked_at_once_count_each_of_the_four_slots_subjects_once()
    {
        using ShowRunner show = ShowRunner.At_Main(out VirtualPad pad);
        show.Jump_Into_Show(GameScene.GameModes.Contestant, GameShow.MatchLevel.Intermediate);
        GameShow game_show = show.Game_Scene.Game_Show;
        game_show.Give_MatchPoints();
        // The four slots start on Art, Entertainment, Cooking and Athletics: one of them is the
        // contestant's.
        game_show.Contestant.Personal_Info.Interest.Subject = new[] { Interests.Subjects.Art, Interests.Subjects.Math, Interests.Subjects.Science, Interests.Subjects.History };
        show.Until(() => Field<bool>(Menu(show, "ContestantMenu"), "Entered"), 300, "contestant entered");

        // A right push on the right stick brings the interests frame in.
        Right_Stick_X(show, pad, 1);
        GuiAction info = Field<GuiAction>(Menu(show, "ContestantMenu"), "Info");
        show.Until(() => Field<GameFrame.Nodes.Frame>(Menu(show, "ContestantMenu"), "Interests_Frame").IsActive && info.PopIn_Timer.Get_Time() == info.PopIn_Timer.Get_Limit(), 120, "interests in");
        // 35 more frames pass before Y so that the press is taken.
        show.Frames(35);
        // Y asks whether at least two of them are the contestant's.
        show.Press(pad, Buttons.Y);
        Until_State(show, "ContestantMenu", "Answer_State", "In");
        // With only one slot matching, fewer than two are the contestant's, so the answer is No.
        Assert.True(Field<Image>(Menu(show, "ContestantMenu"), "Answered_No").IsActive);
    }

    [Fact]
    public void Deep_interview_asks_the_candidate_about_another_and_spends_points()
    {
        // Trial mode is turned off for this test and turned back on in finally.
        Guide.IsTrialMode = false;
        try
        {
            using ShowRunner show = ShowRunner.At_Main(out VirtualPad pad);
            show.Jump_Into_Show(GameScene.GameModes.CandidateSelect, GameShow.MatchLevel.Deep);
            GameShow game_show = show.Game_Scene.Game_Show;
            game_show.Give_MatchPoints();
            Until_State(show, "CandidateSelectMenu", "Candidate_State", "In");

            show.Press(pad, Buttons.A);
            show.Until_Mode(GameScene.GameModes.Candidate);
            // A on the first card opens candidate 0 as the selected candidate.
            Assert.Same(game_show.Candidates[0], game_show.Selected_Candidate);
            show.Until(() => Field<bool>(Menu(show, "CandidateMenu"), "Entered"), 300, "candidate entered");
            show.Press(pad, Buttons.B);
            Until_State(show, "CandidateMenu", "Answer_State", "In");
            show.Screenshot("turn_candidate");
            // After one interview question, the current match maker has 10 points left.
            Assert.Equal(10, game_show.Current_MatchMaker.MatchPoints);
            // Exactly one of the three answer images lights, whichever answer the candidate gives.
            Assert.Single(new[] { "Answered_Yes", "Answered_No", "Answered_Unknown" }, image => Field<Image>(Menu(show, "CandidateMenu"), image).IsActive);
        }
        finally
        {
            Guide.IsTrialMode = true;
        }
    }
}
