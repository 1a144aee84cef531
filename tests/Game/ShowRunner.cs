using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework.Input;
using System.IO;
using System.Reflection;
using GameFrame;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Storage;
using ThePerfectMatch.Scenes;

namespace Tests.Game;

/// <summary>
/// Starts the real game the way Program does, with saves in a fresh folder, and steps it frame by
/// frame.
/// </summary>
class ShowRunner : IDisposable
{
    public GameShell.GameShell Shell;
    public SceneManager Scene_Manager;
    public List<VirtualPad> Pads = new List<VirtualPad>();

    public ShowRunner(string storage_root = null)
    {
        StorageDevice.Root = storage_root ?? Directory.CreateTempSubdirectory().FullName;
        // As on a console just switched on: no profile is signed in before the game asks.
        Microsoft.Xna.Framework.GamerServices.Gamer.SignedInGamers.Clear();
        Shell = new GameShell.GameShell();
        Scene_Manager = (SceneManager)typeof(GameShell.GameShell).GetField("Scene_Manager", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Shell);
        Platform = typeof(Microsoft.Xna.Framework.Game).GetField("Platform", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Shell);
        Pump_Events = Platform.GetType().GetMethod("SdlRunLoop", BindingFlags.NonPublic | BindingFlags.Instance);
    }

    // RunOneFrame does not read SDL's events (Run's loop does), so pads would never be seen.
    object Platform;
    MethodInfo Pump_Events;

    void Step()
    {
        Pump_Events.Invoke(Platform, null);
        Shell.RunOneFrame();
    }

    /// <summary>
    /// Starts the game and plays it to the main menu with one pad: Start on the splash screen,
    /// then Start on overscan setup the first time (no saved settings yet).
    /// </summary>
    public static ShowRunner At_Main(out VirtualPad pad, string storage_root = null)
    {
        ShowRunner show = new ShowRunner(storage_root);
        show.Until_Mode(GameScene.GameModes.Splash);
        pad = show.Add_Pad();
        show.Frames(100);
        show.Press(pad, Buttons.Start);
        show.Until(() => show.Game_Scene.Current_GameMode != GameScene.GameModes.Splash, 300, "left splash");
        if (show.Game_Scene.Current_GameMode == GameScene.GameModes.OverscanSetup)
        {
            // Splash cuts to overscan setup without a fade, so its input only starts a few
            // frames after the mode does.
            show.Until(() => ShowSetup.Running(show, "OverscanSetup"), 300, "overscan setup running");
            show.Frames(5);
            show.Press(pad, Buttons.Start);
        }
        show.Until_Mode(GameScene.GameModes.Main);
        show.Frames(280);
        return show;
    }

    /// <summary>
    /// A shortcut for working on one show screen: sets the show up as GameSetupMenu does (one
    /// match maker per given pad's player, the chosen level) and asks GameScene for the mode.
    /// Tests of the jobs go through GameSetupMenu with the pad instead.
    /// </summary>
    public void Jump_Into_Show(GameScene.GameModes mode, ThePerfectMatch.Objects.GameShow.MatchLevel level)
    {
        ThePerfectMatch.Objects.GameShow game_show = Game_Scene.Game_Show;
        game_show.Init_GameShow();
        game_show.Match_Level = level;
        game_show.Set_GameShow(Game_Scene, Scene_Manager.Player_Manager.Players.Select(p => new ThePerfectMatch.Objects.MatchMaker(p)).ToArray());
        game_show.Take_All_Candidates_Picture(Scene_Manager.Graphics_2D);
        game_show.Current_MatchMaker = game_show.Active_MatchMakers[0];
        Game_Scene.InGameShow = true;
        Game_Scene.Next_GameMode = mode;
        Until_Mode(mode);
    }

    public GameScene Game_Scene => (GameScene)Scene_Manager.Find_Scene("GameScene");

    public void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Step();
        }
    }

    /// <summary>
    /// Steps until the condition holds; fails after the given number of frames.
    /// </summary>
    public void Until(Func<bool> condition, int max_frames, string what)
    {
        for (int i = 0; i < max_frames; i++)
        {
            if (condition())
            {
                return;
            }
            Step();
        }
        string menus = string.Concat(Scene_Manager.Scenes.OfType<Menu>().Select(menu => " " + menu.ID + ": " + menu.CurrentState + ", pad " + menu.Controller_in_Use?.Index));
        throw new TimeoutException("Not reached in " + max_frames + " frames: " + what + " (mode " + Game_Scene?.Current_GameMode + ", " + Game_Scene?.Transition_Status + ")" + menus);
    }

    public void Until_Mode(GameScene.GameModes mode, int max_frames = 1500)
    {
        Until(() => Game_Scene != null && Game_Scene.Current_GameMode == mode && Game_Scene.Previous_GameMode == mode && Game_Scene.Transition_Status == GameScene.TransitionStatus.FadedIn, max_frames, mode.ToString());
    }

    /// <summary>
    /// Writes what the window shows now to a PNG (for looking at, not for asserting).
    /// </summary>
    public void Screenshot(string name)
    {
        GraphicsDevice device = Shell.GraphicsDevice;
        Color[] data = new Color[device.PresentationParameters.BackBufferWidth * device.PresentationParameters.BackBufferHeight];
        device.GetBackBufferData(data);
        using Texture2D shot = new Texture2D(device, device.PresentationParameters.BackBufferWidth, device.PresentationParameters.BackBufferHeight);
        shot.SetData(data);
        string folder = Path.Combine(Path.GetTempPath(), "screens");
        Directory.CreateDirectory(folder);
        using FileStream file = File.Create(Path.Combine(folder, name + ".png"));
        shot.SaveAsPng(file, shot.Width, shot.Height);
    }

    /// <summary>
    /// Attaches a new pad and steps until the game sees it.
    /// </summary>
    public VirtualPad Add_Pad()
    {
        int connected = Scene_Manager.Controller_Manager.Controllers.Count;
        VirtualPad pad = new VirtualPad();
        Pads.Add(pad);
        Until(() => Scene_Manager.Controller_Manager.Controllers.Count > connected, 30, "pad connected");
        return pad;
    }

    /// <summary>
    /// Holds the button for a few frames, then lets go and steps a few more. A frame is stepped
    /// first: after a pause (a screenshot on a slow machine) the game catches up with many updates
    /// in one frame, which would see the button held through a whole screen change.
    /// </summary>
    public void Press(VirtualPad pad, Buttons button, int frames = 3)
    {
        Step();
        pad.Hold(button, true);
        Frames(frames);
        pad.Hold(button, false);
        Frames(3);
    }

    public void Dispose()
    {
        foreach (VirtualPad pad in Pads)
        {
            pad.Dispose();
        }
        Shell.Dispose();
    }
}
