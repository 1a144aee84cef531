/*
 * Moves right from main to Options and down two entries to music. Holding left lowers the music
 * level, which must match MediaPlayer.Volume. A saves the level to the settings file, and B
 * returns to Main.
 */
using System.Globalization;
using System.IO;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using ThePerfectMatch.Scenes;
using Xunit;

namespace Tests.Game;

public class OptionsTests
{
    [Fact]
    public void Options_changes_the_music_level_saves_it_and_goes_back_to_main()
    {
        using ShowRunner show = ShowRunner.At_Main(out VirtualPad pad);
        show.Press(pad, Buttons.DPadRight);
        // The 40 frames after each press give the menu time to act before the next input.
        show.Frames(40);
        show.Press(pad, Buttons.A);
        show.Until_Mode(GameScene.GameModes.Options);
        Menu options = (Menu)show.Scene_Manager.Find_Scene("OptionsMenu");
        show.Until(() => options.CurrentState == Menu.State.Running, 400, "options running");

        // Voices, Effects, Music: two steps down.
        show.Press(pad, Buttons.DPadDown);
        show.Frames(40);
        show.Press(pad, Buttons.DPadDown);
        show.Frames(40);
        show.Screenshot("options");
        // Holding left for 60 frames lowers the level until it lies between 0.5 and 0.99; the
        // three frames after release let the last change settle.
        pad.Hold(Buttons.DPadLeft, true);
        show.Frames(60);
        pad.Hold(Buttons.DPadLeft, false);
        show.Frames(3);
        float music = show.Game_Scene.Options_Settings.MusicLevel;
        Assert.InRange(music, 0.5f, 0.99f);
        Assert.Equal(music, MediaPlayer.Volume, 3);

        show.Press(pad, Buttons.A);
        // The saved settings file lies under StorageDevice.Root in the "Saved Data" container. The
        // expected element uses invariant-culture formatting, so the decimal separator matches the
        // one the file holds.
        string saved = File.ReadAllText(Path.Combine(Microsoft.Xna.Framework.Storage.StorageDevice.Root, "Saved Data", "Settings"));
        Assert.Contains("<MusicLevel>" + music.ToString(CultureInfo.InvariantCulture) + "</MusicLevel>", saved);

        show.Frames(40);
        show.Press(pad, Buttons.B);
        show.Until_Mode(GameScene.GameModes.Main);
    }
}
