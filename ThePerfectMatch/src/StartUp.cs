using GameFrame;
using GameFrame.Nodes.Elements;
using ThePerfectMatch;
using Microsoft.Xna.Framework;
using System;

internal class StartUp : GameFrame.Scene
{
    private Image Logo;

    private Timer Scene_Timer;
    private Timer Logo_Timer;

    private GuidedPoint[] Fade_Path;
    private GuidedPoint[] Scale_Path;

    /// <summary>
    /// True until the first-pass setup has run, so that setup happens only once.
    /// </summary>
    private bool Init = true;

    // Constructor
    public StartUp(GameFrame.SceneManager scene_manager, string name) : base(scene_manager, name)
    {
    }

    /// <summary>
    /// The logo sits in the middle of this scene's own camera, which is shown on SystemScreen.
    /// </summary>
    public override void Load()
    {
        SceneScreen.Screen.Width = SceneScreen.View.Width = 1280;
        SceneScreen.Screen.Height = SceneScreen.View.Height = 720;
        Add_Camera(SceneScreen);
        SceneScreen.Rendering.Add_to_Camera(SystemScreen);

        Logo = new Image(Load_Texture2D("Game/Menus/Logo/Logo_Full"));
        Logo.Pos = new Vector3(640, 360, 0);
        Logo.Pos_Cntr = Logo.Scl_Cntr = new Vector3(.5f, .5f, 0);
        Logo.Opacity = 0;
        Logo.Add_to_Camera(SceneScreen);

        // The logo fades in, holds and fades out over Logo_Timer while it slowly grows; the scene
        // ends half a second later.
        Fade_Path = new GuidedPoint[] { new GuidedPoint(0, 0, 50, 0), new GuidedPoint(1, 25, 0, 0), new GuidedPoint(1, 50, 50, 0), new GuidedPoint(0, 25, 0, 0) };
        Scale_Path = new GuidedPoint[] { new GuidedPoint(.9f, 0, 0, 0), new GuidedPoint(1, 100, 0, 0) };

        Logo_Timer = new Timer(Time_Manager);
        Logo_Timer.Set_Limit(TimeSpan.FromSeconds(2.5));
        Logo_Timer.OnLimitReach = LimitAction.Hold;
        Scene_Timer = new Timer(Time_Manager);
        Scene_Timer.Set_Limit(TimeSpan.FromSeconds(3));
        Scene_Timer.OnLimitReach = LimitAction.Hold;
    }

    /// <summary>
    /// When Scene_Timer is done the game scene takes over, under the one ID its menus look for.
    /// </summary>
    public override void Update()
    {
        base.Update();
        if (Init)
        {
            Logo_Timer.Play();
            Scene_Timer.Play();
            Init = false;
        }

        float step = Tool.GetMilliseconds(Logo_Timer.Get_Time()) / Tool.GetMilliseconds(Logo_Timer.Get_Limit());
        Logo.Opacity = Tool.Path(step, Fade_Path);
        Logo.Scl.X = Logo.Scl.Y = Tool.Path(step, Scale_Path);

        if (Scene_Timer.Get_Time() == Scene_Timer.Get_Limit())
        {
            SceneScreen.Rendering.Remove_From_Camera(SystemScreen);
            Scene_Manager.Add_Scene(new ThePerfectMatch.Scenes.GameScene(Scene_Manager, "GameScene"));
            Remove_From_Manager(Scene_Manager);
        }
    }
}
