/*
 * Checks the start sequence scene by scene: the StartUp logo, then LoadMenu once StartUp is gone,
 * then Splash mode with SplashMenu and StarBackdrop and LoadMenu removed, taking a screenshot at
 * each stage.
 */
using ThePerfectMatch.Scenes;
using Xunit;

namespace Tests.Game;

public class StartTests
{
    [Fact]
    public void Start_shows_the_logo_then_loads_every_asset_and_reaches_the_splash_screen()
    {
        using ShowRunner show = new ShowRunner();
        show.Frames(90);
        Assert.NotNull(show.Scene_Manager.Find_Scene("StartUp"));
        show.Screenshot("1_startup");

        show.Until(() => show.Scene_Manager.Find_Scene("LoadMenu") != null, 400, "loading screen");
        Assert.Null(show.Scene_Manager.Find_Scene("StartUp"));
        show.Frames(300);
        show.Screenshot("2_loading");

        show.Until_Mode(GameScene.GameModes.Splash);
        Assert.Null(show.Scene_Manager.Find_Scene("LoadMenu"));
        Assert.NotNull(show.Scene_Manager.Find_Scene("SplashMenu"));
        Assert.NotNull(show.Scene_Manager.Find_Scene("StarBackdrop"));
        show.Frames(60);
        show.Screenshot("3_splash");
    }
}
