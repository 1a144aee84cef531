using GameFrame;
using ThePerfectMatch.Scenes;

namespace ThePerfectMatch.Menus;

internal class RatingsMenu : Menu
{
    public RatingsMenu(SceneManager scene_manager, string name) : base(scene_manager, name)
    {
    }
}
