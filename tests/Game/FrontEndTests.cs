using System.IO;
using System.Linq;
using Microsoft.Xna.Framework.Input;
using ThePerfectMatch.Scenes;
using Xunit;

namespace Tests.Game;

public class FrontEndTests
{
    /// <summary>
    /// Starts the game, attaches a pad and presses Start on the splash screen.
    /// </summary>
    static (ShowRunner, VirtualPad) At_Splash_Pressed_Start(string storage_root = null)
    {
        ShowRunner show = new ShowRunner(storage_root);
        show.Until_Mode(GameScene.GameModes.Splash);
        VirtualPad pad = show.Add_Pad();
        show.Frames(100);
        show.Press(pad, Buttons.Start);
        return (show, pad);
    }

    [Fact]
    public void Splash_Start_binds_the_pad_and_first_run_goes_to_overscan_setup_which_saves()
    {
        (ShowRunner show, VirtualPad pad) = At_Splash_Pressed_Start();
        using (show)
        {
            Assert.NotNull(show.Game_Scene.Player_in_Control);
            Assert.NotNull(show.Scene_Manager.Storage_Manager.General_Storage);
            show.Until(() => ShowSetup.Running(show, "OverscanSetup"), 400, "overscan setup running");
            show.Screenshot("overscan");

            pad.Hold(Buttons.DPadLeft, true);
            show.Frames(20);
            pad.Hold(Buttons.DPadLeft, false);
            float overscan = show.Game_Scene.Options_Settings.OverscanAmount;
            // Down from 1 by 0.01 a step, one step each quarter second the direction is held.
            Assert.InRange(overscan, 0.85f, 0.99f);
            show.Press(pad, Buttons.Start);

            string saved = File.ReadAllText(Path.Combine(Microsoft.Xna.Framework.Storage.StorageDevice.Root, "Saved Data", "Settings"));
            Assert.Contains("<OverscanAmount>" + overscan.ToString(System.Globalization.CultureInfo.InvariantCulture), saved);
            show.Until_Mode(GameScene.GameModes.Main);
            show.Frames(300);
            show.Screenshot("main");

            // The backdrop is already fully shown: a fade in ends at once.
            Backdrop backdrop = show.Scene_Manager.Scenes.OfType<Backdrop>().Single();
            backdrop.FadeIn();
            Assert.True(backdrop.Faded);
        }
    }
}
