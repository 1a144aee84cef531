/*
 * Builds a Game whose SceneManager gets a 320x240 screen and view before the first frame, so
 * scenes update and render at that size. It also has two helpers for pixel tests: one makes
 * solid-colour textures on the game's GraphicsDevice, and one reads a single colour back from the
 * back buffer.
 */
using System.Linq;
using GameFrame;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Tests.Engine;

/// <summary>
/// The smallest game that runs the engine: one SceneManager updated and rendered each frame on a
/// 320x240 back buffer.
/// </summary>
class EngineGame : Microsoft.Xna.Framework.Game
{
    public SceneManager Scene_Manager;

    public EngineGame()
    {
        Scene_Manager = new SceneManager(this);
        Scene_Manager.SystemScreen.Screen.Width = Scene_Manager.SystemScreen.View.Width = 320;
        Scene_Manager.SystemScreen.Screen.Height = Scene_Manager.SystemScreen.View.Height = 240;
        Scene_Manager.Update_Settings();
        // Running one frame here initializes the game and its GraphicsDevice, so a test can make
        // textures or read pixels as soon as the constructor returns.
        RunOneFrame();
    }

    protected override void Initialize()
    {
        base.Initialize();
        // Game_Data is set up only after base initialization has run.
        Scene_Manager.Game_Data.Init(this);
    }

    protected override void Update(GameTime game_time)
    {
        Scene_Manager.Update(game_time);
    }

    protected override void Draw(GameTime game_time)
    {
        Scene_Manager.Render();
    }

    public Texture2D Solid(int width, int height, Color color)
    {
        Texture2D texture = new Texture2D(GraphicsDevice, width, height);
        texture.SetData(Enumerable.Repeat(color, width * height).ToArray());
        return texture;
    }

    public Color Pixel(int x, int y)
    {
        // The buffer size and the row stride y * 320 + x assume the 320x240 back buffer set in the
        // constructor; for example, (110, 60) reads index 60 * 320 + 110 = 19310.
        Color[] data = new Color[320 * 240];
        GraphicsDevice.GetBackBufferData(data);
        return data[y * 320 + x];
    }
}
