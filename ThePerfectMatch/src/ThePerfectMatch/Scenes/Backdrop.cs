/*
 * A base scene for backdrops. Load finds GameScene, sizes a 1280×720 camera, renders that camera
 * into GameScene's screen and puts Scene_Layer on it for subclasses to fill. Subclasses share
 * RandomGenerator for their animations. FadeIn raises the camera's opacity one step per call.
 */
using GameFrame;
using GameFrame.Nodes;
using GameFrame.Nodes.Devices;
using System;

namespace ThePerfectMatch.Scenes;

internal class Backdrop : Scene
{
    // Scene Vars
    public GameScene MainGameScene;
    public Camera Screen = new Camera();
    public Layer Scene_Layer = new Layer();
    /// <summary>
    /// Created once for each backdrop, so all of its animated pieces draw from one sequence.
    /// </summary>
    public Random RandomGenerator = new Random();
    public bool Faded;

    // Constructor.
    public Backdrop(SceneManager scene_manager, string name) : base(scene_manager, name)
    {
       
    }

    /// <summary>
    /// Shows Screen on GameScene's screen, as GameScene.Keep_Backdrop does for a kept backdrop.
    /// Every subclass Load calls this first.
    /// </summary>
    public override void Load()
    {
        MainGameScene = (GameScene)Scene_Manager.Find_Scene("GameScene");
        Screen.Screen.Width = Screen.View.Width = 1280;
        Screen.Screen.Height = Screen.View.Height = 720;
        Screen.Rendering.Add_to_Camera(MainGameScene.GameScreen);
        Screen.Add_to_Scene(MainGameScene);
        Scene_Layer.Add_to_Camera(Screen);
    }

    public override void Update()
    {
        if (IsActive)
        {
            base.Update();
        }
    }

    /// <summary>
    /// Each call adds 0.01, so a fade from 0 takes about 100 calls. Faded turns true only once the
    /// opacity is clamped at 1.
    /// </summary>
    public void FadeIn()
    {
        if (Screen.Rendering.Opacity < 1f)
        {
            Screen.Rendering.Opacity += 0.01f;
            Faded = false;
        }
        if (Screen.Rendering.Opacity >= 1f)
        {
            Screen.Rendering.Opacity = 1f;
            Faded = true;
        }
    }
}
