using GameFrame;
using ThePerfectMatch.Scenes;

namespace ThePerfectMatch.Menus;

internal class PrematureEndMenu : Menu
{
    public PrematureEndMenu(SceneManager scene_manager, string name) : base(scene_manager, name)
    {
    }
}
