/*
 * Drives the game's trial, settings and storage paths through a ShowRunner with virtual pads. Each
 * test moves the main menu selector or changes game state directly, waits for the game mode to
 * change, then asserts the resulting mode and state. The settings test shares a temporary save
 * root between two runners, so the first runner must be disposed before its file is read and
 * rewritten for the second.
 */
using System.IO;
using System.Xml.Serialization;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using ThePerfectMatch.Objects;
using ThePerfectMatch.Scenes;
using Xunit;

namespace Tests.Game;

public class SellTests
{
    /// <summary>
    /// Steps the main menu's selector one entry per press (it takes one move per 0.5 s).
    /// </summary>
    static void Step(ShowRunner show, VirtualPad pad, Buttons button, int times)
    {
        // Waiting 40 frames after each press keeps the next press out of the selector's step
        // delay, so N presses move exactly N entries.
        for (int i = 0; i < times; i++)
        {
            show.Press(pad, button);
            show.Frames(40);
        }
    }

    [Fact]
    public void Buy_keeps_trial_and_exit_in_trial_goes_to_sell_screen_where_B_quits()
    {
        using ShowRunner show = ShowRunner.At_Main(out VirtualPad pad);
        bool exit_called = false;
        // Replacing Exit_Game with a flag lets the test see that quitting from the sell screen
        // reached it.
        show.Scene_Manager.Exit_Game = () => exit_called = true;

        // Five steps right land on the entry under test. After A and 90 frames, the mode is still
        // Main with nothing queued and trial mode unchanged.
        Step(show, pad, Buttons.DPadRight, 5);
        show.Press(pad, Buttons.A);
        show.Frames(90);
        Assert.Equal(GameScene.GameModes.Main, show.Game_Scene.Current_GameMode);
        Assert.Equal(GameScene.GameModes.NotSpecified, show.Game_Scene.Next_GameMode);
        Assert.True(Guide.IsTrialMode);

        // One step back left selects the exit entry, which in trial mode leads to the sell screen
        // instead of exiting.
        Step(show, pad, Buttons.DPadLeft, 1);
        show.Press(pad, Buttons.A);
        show.Until_Mode(GameScene.GameModes.Sell);
        show.Frames(200);
        show.Screenshot("sell");

        show.Press(pad, Buttons.B);
        show.Until(() => show.Game_Scene.Current_GameMode == GameScene.GameModes.Exit, 300, "exit");
        Assert.True(exit_called);
    }

    [Fact]
    public void Second_start_loads_saved_settings_and_skips_overscan_setup()
    {
        string root = Directory.CreateTempSubdirectory().FullName;
        // The first runner only has to start and be disposed so that the settings file exists
        // under the root.
        using (ShowRunner first = ShowRunner.At_Main(out _, root))
        {
        }
        OptionsData saved;
        using (FileStream file = File.OpenRead(Path.Combine(root, "Saved Data", "Settings")))
        {
            saved = (OptionsData)new XmlSerializer(typeof(OptionsData)).Deserialize(file);
        }
        // Both values are changed from what the first start saved, so the assertions below show
        // they were read back.
        saved.OverscanAmount = 0.25f;
        saved.MusicLevel = 0.4f;
        // File.Create truncates the old file, so no bytes of the earlier XML remain after the new
        // one.
        using (FileStream file = File.Create(Path.Combine(root, "Saved Data", "Settings")))
        {
            new XmlSerializer(typeof(OptionsData)).Serialize(file, saved);
        }

        using ShowRunner show = new ShowRunner(root);
        show.Until_Mode(GameScene.GameModes.Splash);
        VirtualPad pad = show.Add_Pad();
        show.Frames(100);
        show.Press(pad, Buttons.Start);
        // Reaching Main straight from the splash screen is what shows the overscan setup was
        // skipped.
        show.Until(() => show.Game_Scene.Current_GameMode != GameScene.GameModes.Splash, 300, "left splash");
        Assert.Equal(GameScene.GameModes.Main, show.Game_Scene.Current_GameMode);
        Assert.Equal(0.25f, show.Game_Scene.Options_Settings.OverscanAmount);
        Assert.Equal(0.4f, show.Game_Scene.Options_Settings.MusicLevel);
        // VoiceLevel was not edited, so its match shows the rest of the file came back unchanged.
        Assert.Equal(saved.VoiceLevel, show.Game_Scene.Options_Settings.VoiceLevel);
    }

    [Fact]
    public void Storage_lost_in_a_rated_show_goes_to_no_storage_screen_and_A_returns_to_main()
    {
        using ShowRunner show = ShowRunner.At_Main(out VirtualPad pad);
        show.Game_Scene.InGameShow = true;
        show.Game_Scene.Game_Show.Rated = GameShow.RatedState.Yes;
        // Marking general storage unavailable and clearing it mid-show, in a rated show, drives
        // the game into NoStorage without any input.
        show.Scene_Manager.Storage_Manager.NoGeneralStorage = true;
        show.Scene_Manager.Storage_Manager.General_Storage = null;

        show.Until_Mode(GameScene.GameModes.NoStorage);
        show.Frames(150);
        show.Screenshot("nostorage");
        show.Press(pad, Buttons.A);
        show.Until_Mode(GameScene.GameModes.Main);
        // Returning to Main also ends the show, so InGameShow is cleared.
        Assert.False(show.Game_Scene.InGameShow);
    }
}
