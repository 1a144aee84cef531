/*
 * A bare scene: loading does nothing, and each update passes to the base scene only while this
 * scene is active.
 */
using GameFrame;
using GameFrame.Nodes;

class MyScene : Scene
{
    // constructor
    public MyScene(SceneManager scene_manager, string name) : base(scene_manager, name)
    {
       
    }

    public override void Load()
    {

    }

    public override void Update()
    {
        if (IsActive)
        {
            base.Update(); // also need this!
        }
    }
}
