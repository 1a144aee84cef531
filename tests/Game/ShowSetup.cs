using Microsoft.Xna.Framework.Input;
using ThePerfectMatch.Scenes;

namespace Tests.Game;

/// <summary>
/// Sets a show up through GameSetupMenu with the pad, as a player does.
/// </summary>
static class ShowSetup
{
    /// <summary>
    /// From the main menu: A on Match Up, then Start on each pad signs one match maker in.
    /// </summary>
    public static void Open_Setup(ShowRunner show, VirtualPad pad, params VirtualPad[] others)
    {
        show.Until(() => Running(show, "MainMenu"), 400, "main menu running");
        show.Press(pad, Buttons.A);
        show.Until_Mode(GameScene.GameModes.GameSetup);
        show.Until(() => Running(show, "GameSetupMenu"), 400, "game setup running");
        Tap(show, pad, Buttons.Start);
        foreach (VirtualPad other in others)
        {
            Tap(show, other, Buttons.Start);
        }
    }

    /// <summary>
    /// Signs the pads in, steps the match level right level_steps times (Shallow, Intermediate,
    /// Deep), sets Rated to Yes if asked, presses A and waits for the show's intro.
    /// </summary>
    public static void Start_Show(ShowRunner show, VirtualPad pad, int level_steps = 0, bool rated = false, params VirtualPad[] others)
    {
        Open_Setup(show, pad, others);
        Tap(show, pad, Buttons.DPadDown, 2);
        Tap(show, pad, Buttons.DPadRight, level_steps);
        Tap(show, pad, Buttons.DPadDown);
        Tap(show, pad, Buttons.DPadRight, rated ? 1 : 0);
        show.Press(pad, Buttons.A);
        show.Until_Mode(GameScene.GameModes.ShowIntro);
    }

    /// <summary>
    /// Presses the button, waiting out the menus' half-second delays after each press.
    /// </summary>
    public static void Tap(ShowRunner show, VirtualPad pad, Buttons button, int times = 1)
    {
        for (int i = 0; i < times; i++)
        {
            show.Press(pad, button);
            show.Frames(35);
        }
    }

    public static bool Running(ShowRunner show, string menu)
    {
        return show.Scene_Manager.Find_Scene(menu) is Menu found && found.CurrentState == Menu.State.Running;
    }
}
