/*
 * Follows the opening of a show from ShowIntro through ContestantIntro, ShowTitle and RoundStart
 * to TurnStart, ending each path when CandidateSelect is asked for. ShowRunner jumps into a mode,
 * waits on conditions and takes screenshots. Menu state that is not public is read by reflection,
 * looking up the scene by name and then the field by name.
 */
using System.Reflection;
using GameFrame.Nodes.Elements;
using Microsoft.Xna.Framework.Input;
using ThePerfectMatch.Objects;
using ThePerfectMatch.Scenes;
using Xunit;

namespace Tests.Game;

public class IntroTests
{
    /// <summary>
    /// Reads a non-public instance field from the scene found by name. A missing scene or field
    /// ends in an exception rather than a default value.
    /// </summary>
    static T Field<T>(ShowRunner show, string menu, string name)
    {
        object scene = show.Scene_Manager.Find_Scene(menu);
        return (T)scene.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(scene);
    }

    static void Until_CandidateSelect_Asked(ShowRunner show)
    {
        // Passes whether the mode is only requested or already current, so a switch that happens
        // during the wait still counts.
        show.Until(() => show.Game_Scene.Next_GameMode == GameScene.GameModes.CandidateSelect || show.Game_Scene.Current_GameMode == GameScene.GameModes.CandidateSelect, 1500, "candidate select asked for");
    }

    [Fact]
    public void Intros_play_in_order_then_round_start_shows_round_pot_and_points_and_asks_for_candidate_select()
    {
        using ShowRunner show = ShowRunner.At_Main(out VirtualPad pad);
        show.Jump_Into_Show(GameScene.GameModes.ShowIntro, GameShow.MatchLevel.Shallow);
        // The menu must reach Running before the screenshot, so the hosts are in place.
        show.Until(() => ((Menu)show.Scene_Manager.Find_Scene("ShowIntroMenu")).CurrentState == Menu.State.Running, 300, "hosts in");
        show.Screenshot("show_intro");

        show.Until_Mode(GameScene.GameModes.ContestantIntro);
        show.Until(() => Field<GuiAction>(show, "ContestantIntroMenu", "Header").PoppedIn, 300, "contestant header in");
        show.Screenshot("contestant_intro");

        show.Until_Mode(GameScene.GameModes.ShowTitle);
        GuiAction logo = Field<GuiAction>(show, "ShowTitleMenu", "Logo");
        // Waits until the logo is active and its vertical move timer has run for at least 0.2 s,
        // so the screenshot shows the logo in view.
        show.Until(() => logo.Img.IsActive && logo.MoveY_Timer.Get_Time().TotalSeconds >= 0.2, 600, "title logo in");
        show.Screenshot("show_title");

        show.Until_Mode(GameScene.GameModes.RoundStart);
        GameShow game_show = show.Game_Scene.Game_Show;
        // In a Shallow show the pot is expected to reach 600 before the info panel has popped in.
        show.Until(() => game_show.Get_MatchPot() == 600 && Field<GuiAction>(show, "RoundStartMenu", "Info").PoppedIn, 600, "pot shown");
        show.Screenshot("round_start");
        // Text makes one image per charted character, so these counts check the lengths of the
        // shown strings.
        Assert.Equal(7, Field<Text>(show, "RoundStartMenu", "Round_Text").Body.Images.Count);
        Assert.Equal(4, Field<Text>(show, "RoundStartMenu", "MatchPotData_Text").Body.Images.Count);

        MatchMaker match_maker = game_show.Active_MatchMakers[0];
        show.Until(() => match_maker.MatchPoints == 24, 600, "points given");
        // The expected count is the length of the name followed by " : 24", so every character of
        // that line must produce a glyph.
        Assert.Equal((match_maker.Name + " : 24").Length, Field<Text[]>(show, "RoundStartMenu", "MatchPointsData_Text")[0].Body.Images.Count);

        Until_CandidateSelect_Asked(show);
    }

    [Fact]
    public void A_during_show_intro_skips_to_round_start_which_starts_the_round_afresh()
    {
        using ShowRunner show = ShowRunner.At_Main(out VirtualPad pad);
        show.Jump_Into_Show(GameScene.GameModes.ShowIntro, GameShow.MatchLevel.Shallow);

        // As if a round had been played: RoundStart clears the turns and votes.
        GameShow game_show = show.Game_Scene.Game_Show;
        MatchMaker match_maker = game_show.Active_MatchMakers[0];
        // These three values are set as a finished round would leave them, so RoundStart has
        // something to reset.
        match_maker.TakenTurn = true;
        match_maker.MakeMatch = MatchMaker.MakeMatchState.Yes;
        game_show.UnDecided_MatchMakers.Add(match_maker);

        // A skips the intro, and the first mode after it must be RoundStart with the turn, vote
        // and undecided list cleared.
        show.Press(pad, Buttons.A);
        show.Until(() => show.Game_Scene.Current_GameMode != GameScene.GameModes.ShowIntro, 300, "left show intro");
        Assert.Equal(GameScene.GameModes.RoundStart, show.Game_Scene.Current_GameMode);
        Assert.False(match_maker.TakenTurn);
        Assert.Equal(MatchMaker.MakeMatchState.NotSure, match_maker.MakeMatch);
        Assert.Empty(game_show.UnDecided_MatchMakers);
    }

    [Fact]
    public void With_two_players_round_start_goes_to_turn_start_which_gives_the_first_match_maker_the_turn_and_pad()
    {
        using ShowRunner show = ShowRunner.At_Main(out VirtualPad pad);
        // The second pad and player 2 are added before the jump, so the show is built with two
        // match makers.
        show.Add_Pad();
        show.Scene_Manager.Player_Manager.Add_Player(show.Scene_Manager.Controller_Manager.Controller_2);
        show.Jump_Into_Show(GameScene.GameModes.RoundStart, GameShow.MatchLevel.Shallow);

        // As if the second match maker had the last turn: TurnStart hands turn and pad back.
        GameShow game_show = show.Game_Scene.Game_Show;
        MatchMaker first = game_show.Active_MatchMakers[0], second = game_show.Active_MatchMakers[1];
        // The turn and pad control are set to the second match maker, as after a last turn;
        // TurnStart must hand both back to the first.
        game_show.Current_MatchMaker = second;
        show.Game_Scene.Player_in_Control = second.Player_Info;

        show.Until_Mode(GameScene.GameModes.TurnStart);
        Assert.Same(first, game_show.Current_MatchMaker);
        Assert.Same(first.Player_Info, show.Game_Scene.Player_in_Control);
        show.Until(() => Field<GuiAction>(show, "TurnStartMenu", "Info").PoppedIn, 400, "name in");
        show.Screenshot("turn_start");
        Assert.Equal(first.Name.Length, Field<Text>(show, "TurnStartMenu", "Name_Text").Body.Images.Count);

        Until_CandidateSelect_Asked(show);
    }
}
