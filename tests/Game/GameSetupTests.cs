/*
 * Drives the game setup screen with virtual pad taps and checks the show it starts. In trial mode
 * a confirm is refused until the choices are allowed, and the show that starts has one match maker
 * and the default settings. With the game bought, a second pad joins a two-player show with other
 * settings, and a following show starts again from the defaults.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using ThePerfectMatch.Objects;
using ThePerfectMatch.Scenes;
using Xunit;

namespace Tests.Game;

public class GameSetupTests
{
    [Fact]
    public void Trial_refuses_no_match_maker_or_a_locked_option_and_starts_a_one_player_Morning_Shallow_unrated_show()
    {
        using ShowRunner show = ShowRunner.At_Main(out VirtualPad pad);
        ShowSetup.Open_Setup(show, pad);
        ShowSetup.Tap(show, pad, Buttons.X);
        ShowSetup.Tap(show, pad, Buttons.A);
        ShowSetup.Tap(show, pad, Buttons.Start);
        ShowSetup.Tap(show, pad, Buttons.DPadDown, 2);
        ShowSetup.Tap(show, pad, Buttons.DPadRight, 2);
        show.Screenshot("game_setup");
        // After these taps, A is expected to be refused: 200 frames later the mode is still
        // GameSetup and no next mode has been asked for.
        show.Press(pad, Buttons.A);
        show.Frames(200);
        Assert.Equal(GameScene.GameModes.GameSetup, show.Game_Scene.Current_GameMode);
        Assert.Equal(GameScene.GameModes.NotSpecified, show.Game_Scene.Next_GameMode);

        // One more step right makes the choices acceptable, and A then starts the show. Every one
        // of its 20 candidates must have its picture inside its frame.
        ShowSetup.Tap(show, pad, Buttons.DPadRight);
        show.Press(pad, Buttons.A);
        show.Until_Mode(GameScene.GameModes.ShowIntro);
        GameShow game_show = show.Game_Scene.Game_Show;
        Assert.Equal("Player 1", Assert.Single(game_show.Active_MatchMakers).Name);
        Assert.Equal((GameShow.AirTime.Morning, GameShow.MatchLevel.Shallow, GameShow.RatedState.No), (game_show.Air_Time, game_show.Match_Level, game_show.Rated));
        Assert.Equal(20, game_show.Candidates.Length);
        Assert.All(game_show.Candidates, candidate => Assert.Contains(candidate.Picture, candidate.Picture_Frame.Images));
    }

    [Fact]
    public void Bought_game_starts_a_two_player_Deep_rated_show_and_the_next_show_starts_afresh()
    {
        // Guide.IsTrialMode is static, so it is switched off only inside try, and finally restores
        // trial mode even when an assert fails.
        Guide.IsTrialMode = false;
        try
        {
            using ShowRunner show = ShowRunner.At_Main(out VirtualPad pad);
            VirtualPad pad2 = show.Add_Pad();
            ShowSetup.Start_Show(show, pad, 2, true, pad2);
            GameShow game_show = show.Game_Scene.Game_Show;
            Assert.Equal(2, game_show.Active_MatchMakers.Count);
            Assert.Equal(PlayerIndex.Two, game_show.Active_MatchMakers[1].Player_Info.Controller.Index);
            Assert.Equal((GameShow.MatchLevel.Deep, GameShow.RatedState.Yes), (game_show.Match_Level, game_show.Rated));

            // Asking for Main ends the show. The GameShow read earlier is the one checked again,
            // so starting a new show must reset it to a single match maker, Shallow and unrated.
            show.Game_Scene.Next_GameMode = GameScene.GameModes.Main;
            show.Until_Mode(GameScene.GameModes.Main);
            ShowSetup.Start_Show(show, pad);
            Assert.Single(game_show.Active_MatchMakers);
            Assert.Equal((GameShow.MatchLevel.Shallow, GameShow.RatedState.No), (game_show.Match_Level, game_show.Rated));
        }
        finally
        {
            Guide.IsTrialMode = true;
        }
    }
}
