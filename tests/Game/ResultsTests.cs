/*
 * Checks the end of a match: MatchResults, MatchPotResults, and then the next round, the winner or
 * the outro. Into_Round jumps into round 1 with a filled pot, Match records a match directly, and
 * To_Results asks for MatchResults, so the vote and make-match screens are skipped. The checks
 * cover the pot shares, which match makers remain, the order in which several results are shown,
 * and the winner named when a match is perfect.
 */
using System.Linq;
using System.Reflection;
using GameFrame.Nodes.Devices;
using GameFrame.Nodes.Elements;
using Microsoft.Xna.Framework.Input;
using ThePerfectMatch.Objects;
using ThePerfectMatch.Scenes;
using Xunit;

namespace Tests.Game;

public class ResultsTests
{
    static T Field<T>(ShowRunner show, string menu, string name)
    {
        object scene = show.Scene_Manager.Find_Scene(menu);
        return (T)scene.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(scene);
    }

    /// <summary>
    /// Round 1 of a Shallow show with a full pot (one match maker per player), as RoundStart makes it.
    /// </summary>
    static GameShow Into_Round(ShowRunner show, bool two_players = false)
    {
        if (two_players)
        {
            // The second pad and player are added before the jump, so the show is built with two
            // match makers.
            show.Add_Pad();
            show.Scene_Manager.Player_Manager.Add_Player(show.Scene_Manager.Controller_Manager.Controller_2);
        }
        show.Jump_Into_Show(GameScene.GameModes.RoundStart, GameShow.MatchLevel.Shallow);
        // The pot is filled directly rather than waiting for RoundStart to fill it; the 600 total
        // is what a Shallow show uses.
        show.Game_Scene.Game_Show.Fill_MatchPot();
        return show.Game_Scene.Game_Show;
    }

    /// <summary>
    /// The match as MakeMatchMenu.Make_Match records it, with a chosen compatibility.
    /// </summary>
    static void Match(GameShow game_show, MatchMaker maker, int candidate, float compatibility)
    {
        // The compatibility goes to both the candidate and MatchResult. Winnings are worked out
        // before the maker joins the decided list, and only a compatibility of exactly 1.0 records
        // a perfect match.
        game_show.Candidates[candidate].Compatibility = compatibility;
        maker.MatchMade = true;
        maker.ChosenMatch = game_show.Candidates[candidate];
        maker.MatchResult = compatibility;
        game_show.Determine_MatchPotWinnings(maker);
        game_show.Decided_MatchMakers.Add(maker);
        if (compatibility == 1.0f)
        {
            game_show.Found_PerfectMatch();
        }
    }

    static void To_Results(ShowRunner show)
    {
        // Setting Next_GameMode directly skips the vote and make-match screens.
        show.Game_Scene.Next_GameMode = GameScene.GameModes.MatchResults;
        show.Until_Mode(GameScene.GameModes.MatchResults);
    }

    [Fact]
    public void One_player_in_the_last_round_sees_the_match_and_the_pot_share_then_the_outro_and_main()
    {
        using ShowRunner show = ShowRunner.At_Main(out VirtualPad pad);
        GameShow game_show = Into_Round(show);
        // This moves the show to round 2, the last one, so the results lead on to the outro and
        // not to a new round.
        game_show.Increment_Round();
        MatchMaker maker = game_show.Current_MatchMaker;
        Match(game_show, maker, 0, 0.6f);
        To_Results(show);

        show.Until(() => show.Game_Scene.Next_GameMode == GameScene.GameModes.MatchPotResults, 900, "result shown");
        show.Screenshot("match_results");
        Assert.Equal(3, Field<Text>(show, "MatchResultsMenu", "Compatibility_Text").Body.Images.Count);
        Assert.Equal(6, show.Game_Scene.Host_Cue.Get_LastLineUsed());

        show.Until_Mode(GameScene.GameModes.MatchPotResults);
        // Once its results are shown, the maker has left both the active and the decided lists.
        Assert.DoesNotContain(maker, game_show.Active_MatchMakers);
        Assert.DoesNotContain(maker, game_show.Decided_MatchMakers);
        show.Until(() => Field<GuiAction>(show, "MatchPotResultsMenu", "Misc").PoppedIn, 600, "winnings in");
        show.Screenshot("match_pot_results");
        // The match meter is scaled by the compatibility, here 0.6. The three texts are compared
        // by length, since each character becomes one glyph image.
        Assert.Equal(0.6f, Field<Camera>(show, "MatchPotResultsMenu", "MatchMeterGain").Screen.Scl.X);
        // 60 % of the 600 pot is won, 240 lost: winnings 120.
        Assert.Equal(("Won $360".Length, "Lost $240".Length, "Winnings $120".Length),
            (Field<Text>(show, "MatchPotResultsMenu", "Gained_Text").Body.Images.Count,
             Field<Text>(show, "MatchPotResultsMenu", "Lost_Text").Body.Images.Count,
             Field<Text>(show, "MatchPotResultsMenu", "Misc_Text").Body.Images.Count));

        show.Until_Mode(GameScene.GameModes.Outro);
        show.Until(() => ((Menu)show.Scene_Manager.Find_Scene("OutroMenu")).Entered, 300, "hosts in");
        show.Screenshot("outro");
        show.Until_Mode(GameScene.GameModes.Main);
    }

    [Fact]
    public void After_a_match_in_round_1_with_another_match_maker_left_the_next_round_starts()
    {
        using ShowRunner show = ShowRunner.At_Main(out VirtualPad pad);
        GameShow game_show = Into_Round(show, true);
        MatchMaker first = game_show.Active_MatchMakers[0];
        Match(game_show, first, 0, 0.4f);
        To_Results(show);

        show.Until_Mode(GameScene.GameModes.MatchPotResults);
        // With one match maker still active after round 1, the show moves on to round 2 with only
        // that maker.
        show.Until_Mode(GameScene.GameModes.RoundStart);
        Assert.Equal(2, game_show.Get_CurrentRound());
        Assert.Equal(new[] { game_show.Total_MatchMakers[1] }, game_show.Active_MatchMakers);
    }

    [Fact]
    public void Two_matches_in_one_round_one_perfect_are_shown_in_turn_and_the_perfect_match_wins()
    {
        using ShowRunner show = ShowRunner.At_Main(out VirtualPad pad);
        GameShow game_show = Into_Round(show, true);
        MatchMaker first = game_show.Active_MatchMakers[0], second = game_show.Active_MatchMakers[1];
        // One perfect match and one 0.8 match in the same round: after the first maker's pot
        // results, MatchResults comes back for the second maker's candidate. The show then ends in
        // Winner, naming only the perfect matcher, with PrematureEnd false.
        Match(game_show, first, 0, 1.0f);
        Match(game_show, second, 1, 0.8f);
        To_Results(show);

        show.Until_Mode(GameScene.GameModes.MatchPotResults);
        show.Until_Mode(GameScene.GameModes.MatchResults);
        Assert.Same(second.ChosenMatch, Field<Participant>(show, "MatchResultsMenu", "Candidate"));
        show.Until_Mode(GameScene.GameModes.Winner);
        Assert.False(game_show.PrematureEnd);
        Assert.Equal(new[] { first.Name }, game_show.Winners);
        show.Until(() => Field<GuiAction>(show, "WinnerMenu", "Info").PoppedIn, 400, "winner in");
        show.Screenshot("winner");
        show.Until_Mode(GameScene.GameModes.Outro);
    }
}
