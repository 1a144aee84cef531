/*
 * Covers the vote at round end and the making of a match. At_Vote jumps into RoundEnd with one
 * match maker per pad and waits for its menu to run. Pad presses then wait with B or vote yes with
 * A, move between candidate groups in MakeMatch, and make the match with X. Each case checks the
 * mode that is asked for next and the match recorded on the GameShow.
 */
using System.Reflection;
using GameFrame.Nodes.Elements;
using Microsoft.Xna.Framework.Input;
using ThePerfectMatch.Objects;
using ThePerfectMatch.Scenes;
using Xunit;

namespace Tests.Game;

public class MatchTests
{
    static T Field<T>(ShowRunner show, string menu, string name)
    {
        object scene = show.Scene_Manager.Find_Scene(menu);
        // Looks up both public and non-public instance fields of the named scene.
        return (T)scene.GetType().GetField(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).GetValue(scene);
    }

    static void Until_Running(ShowRunner show, string menu)
    {
        // The type pattern treats a missing scene, or one that is not a Menu, as not yet running
        // instead of throwing.
        show.Until(() => show.Scene_Manager.Find_Scene(menu) is Menu found && found.CurrentState == Menu.State.Running, 400, menu + " running");
    }

    /// <summary>
    /// One match maker per pad (pad 1 first), round 1 of 2, at the running round end vote.
    /// </summary>
    static ShowRunner At_Vote(out VirtualPad pad, out VirtualPad second, bool two)
    {
        ShowRunner show = ShowRunner.At_Main(out pad);
        // The second pad and player 2 are added only for two, so each match maker has its own pad
        // and pad 1's match maker comes first.
        second = two ? show.Add_Pad() : null;
        if (two)
        {
            show.Scene_Manager.Player_Manager.Add_Player(show.Scene_Manager.Controller_Manager.Controller_2);
        }
        show.Jump_Into_Show(GameScene.GameModes.RoundEnd, GameShow.MatchLevel.Shallow);
        Until_Running(show, "RoundEndMenu");
        return show;
    }

    static void Until_Requested(ShowRunner show, GameScene.GameModes mode)
    {
        // Watches Next_GameMode, so a request is caught before the scene actually switches.
        show.Until(() => show.Game_Scene.Next_GameMode == mode, 600, mode + " requested");
    }

    [Fact]
    public void Waiting_starts_the_next_round()
    {
        using ShowRunner show = At_Vote(out VirtualPad pad, out _, false);
        show.Screenshot("round_end");
        // B waits at the vote, and by the time RoundStart is asked for the round counter already
        // reads 2.
        show.Press(pad, Buttons.B);
        Until_Requested(show, GameScene.GameModes.RoundStart);
        Assert.Equal(2, show.Game_Scene.Game_Show.Get_CurrentRound());
    }

    [Fact]
    public void Voting_yes_then_X_on_the_second_group_makes_the_match()
    {
        using ShowRunner show = At_Vote(out VirtualPad pad, out _, false);
        GameShow game_show = show.Game_Scene.Game_Show;
        MatchMaker maker = game_show.Active_MatchMakers[0];
        show.Press(pad, Buttons.A);
        show.Until_Mode(GameScene.GameModes.MakeMatch);
        Until_Running(show, "MakeMatchMenu");
        // DPadRight moves to the second candidate group. The wait ends once
        // Previous_CandidateGroup is 1 and the info panel's pop-in timer has reached its limit.
        show.Press(pad, Buttons.DPadRight);
        GuiAction info = Field<GuiAction>(show, "MakeMatchMenu", "Info");
        show.Until(() => Field<int>(show, "MakeMatchMenu", "Previous_CandidateGroup") == 1 && info.PopIn_Timer.Get_Time() == info.PopIn_Timer.Get_Limit(), 100, "group 2 shown");
        show.Screenshot("make_match");

        // X on that group matches the maker with Candidates[4], which is then marked
        // AlreadyChosen.
        show.Press(pad, Buttons.X);
        Until_Requested(show, GameScene.GameModes.MatchResults);
        Assert.True(maker.MatchMade);
        Assert.Same(game_show.Candidates[4], maker.ChosenMatch);
        Assert.True(game_show.Candidates[4].AlreadyChosen);
    }

    [Fact]
    public void With_two_match_makers_the_yes_voter_is_named_and_picks()
    {
        using ShowRunner show = At_Vote(out VirtualPad pad, out VirtualPad second, true);
        GameShow game_show = show.Game_Scene.Game_Show;
        MatchMaker waiting = game_show.Active_MatchMakers[0], yes = game_show.Active_MatchMakers[1];
        // Pad 1 waits and pad 2 votes yes, so the yes voter becomes the current match maker, is
        // named in MatchUpStart, and picks Candidates[0] with no group move. The waiting maker
        // makes no match.
        show.Press(pad, Buttons.B);
        show.Press(second, Buttons.A);
        show.Until_Mode(GameScene.GameModes.MatchUpStart);
        Assert.Same(yes, game_show.Current_MatchMaker);
        Assert.Equal(yes.Name.Length, Field<Text>(show, "MatchUpStartMenu", "Name_Text").Body.Images.Count);
        Until_Running(show, "MatchUpStartMenu");
        show.Screenshot("match_up_start");

        show.Until_Mode(GameScene.GameModes.MakeMatch);
        Until_Running(show, "MakeMatchMenu");
        show.Press(second, Buttons.X);
        Until_Requested(show, GameScene.GameModes.MatchResults);
        Assert.Same(game_show.Candidates[0], yes.ChosenMatch);
        Assert.False(waiting.MatchMade);
    }
}
