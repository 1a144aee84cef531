using GameFrame;
using GameFrame.Nodes.Elements;
using ThePerfectMatch;
using Microsoft.Xna.Framework;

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
}
