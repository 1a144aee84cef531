/*
 * Checks engine parts one at a time: timer limit actions, events, guided tween paths, queued scene
 * joins and removals, drawing through a camera and layer, animation frame counts, text layout and
 * save storage. Pure parts are built bare and stepped by hand. Parts that need graphics or scene
 * updates run inside an EngineGame, and each RunOneFrame drives the SceneManager once.
 */
using System;
using System.IO;
using System.Linq;
using GameFrame;
using GameFrame.Nodes;
using GameFrame.Nodes.Devices;
using GameFrame.Nodes.Elements;
using GameFrame.Nodes.Elements.Images;
using GameFrame.Renderers;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Storage;
using Xunit;

namespace Tests.Engine;

public class EngineTests
{
    /// <summary>
    /// Builds a timer on its own TimeManager, sets its limit action and step, starts it and gives
    /// it a single update of elapsed_ms milliseconds, so the limit case shows after one step; for
    /// example, 1200 ms against a 1 s limit overshoots by 200 ms.
    /// </summary>
    static Timer Timer_At(LimitAction action, TimerAction step, double seconds, double elapsed_ms)
    {
        Timer timer = new Timer(new TimeManager(new TimeData()));
        timer.OnLimitReach = action;
        timer.TimeStep = step;
        timer.Set_Limit(TimeSpan.FromSeconds(seconds));
        timer.Play();
        timer.Update((float)elapsed_ms);
        return timer;
    }

    [Fact]
    public void Timer_limit_actions()
    {
        // The fade and loading timers stay at their limit, so exact limit tests can see it.
        foreach (LimitAction held in new[] { LimitAction.Hold, LimitAction.Clear, LimitAction.None, LimitAction.Stop })
        {
            // For these four actions, the 200 ms overshoot is expected to leave the time held at
            // the limit and the timer inactive.
            Timer timer = Timer_At(held, TimerAction.CountUp, 1, 1200);
            Assert.Equal(timer.Get_Limit(), timer.Get_Time());
            Assert.False(timer.IsActive);
        }
        // Rewind sends the time back to zero and leaves the timer running.
        Timer rewind = Timer_At(LimitAction.Rewind, TimerAction.CountUp, 1, 1200);
        Assert.Equal(TimeSpan.Zero, rewind.Get_Time());
        Assert.True(rewind.IsActive);

        // Reverse is expected to turn an Increment timer into a CountDown one once the limit is
        // passed.
        Timer reverse = Timer_At(LimitAction.Reverse, TimerAction.Increment, 1, 1200);
        Assert.Equal(TimerAction.CountDown, reverse.TimeStep);

        // The expected 700 ms means a decrementing timer starts at its 1 s limit, and 300 ms stays
        // short of zero, so Stop has nothing to act on.
        Timer down = Timer_At(LimitAction.Stop, TimerAction.Decrement, 1, 300);
        Assert.Equal(TimeSpan.FromMilliseconds(700), down.Get_Time());

        // With No_Action, overshooting a 0.25 s limit by 50 ms leaves the time reading zero and
        // the timer inactive.
        Timer no_action = Timer_At(LimitAction.No_Action, TimerAction.CountUp, 0.25, 300);
        Assert.Equal(TimeSpan.Zero, no_action.Get_Time());
        Assert.False(no_action.IsActive);
    }

    [Fact]
    public void Event_fires_only_while_a_cause_group_holds()
    {
        // The cause lambda reads this captured local on every update, so changing it between
        // updates changes what the cause group reports.
        bool cause = false;
        int fired = 0;
        Event e = new Event();
        e.Add_CauseGroup(new CauseGroup(new EventCause[] { () => cause }));
        e.Add_Effect(() => fired++);
        EventManager manager = new EventManager();
        e.Add_to_Manager(manager);

        // Two updates while the cause is false fire nothing, and one update after it turns true
        // fires the effect exactly once.
        manager.Update();
        manager.Update();
        Assert.Equal(0, fired);
        cause = true;
        manager.Update();
        Assert.Equal(1, fired);
    }

    [Fact]
    public void Tool_Path_gives_the_GuiAction_worked_numbers()
    {
        // The expected results show Path passing through the overshoots 1.2, 0.9 and 1.02 at 0.2,
        // 0.4 and 0.6 of the way and ending at 1. At 0.05 the value must lie strictly between the
        // start and the end.
        GuidedPoint[] pop = {
            new GuidedPoint(0, 0, 75, 0), new GuidedPoint(1, 10, 75, 0), new GuidedPoint(1.2f, 10, 25, 0),
            new GuidedPoint(1, 10, 50, 0), new GuidedPoint(0.9f, 10, 12.5f, 0), new GuidedPoint(1, 10, 25, 0),
            new GuidedPoint(1.02f, 10, 6.25f, 0), new GuidedPoint(1, 10, 0, 0) };
        Assert.Equal(0, Tool.Path(0, pop), 4);
        Assert.Equal(1.2f, Tool.Path(.2f, pop), 4);
        Assert.Equal(0.9f, Tool.Path(.4f, pop), 4);
        Assert.Equal(1.02f, Tool.Path(.6f, pop), 4);
        Assert.Equal(1, Tool.Path(1, pop), 4);
        Assert.InRange(Tool.Path(.05f, pop), 0.01f, 0.99f);

        // The same shape on a move from -1000 to 0 reaches 150, -75 and 15 at 0.1, 0.3 and 0.5,
        // and has settled on 0 by 0.8.
        GuidedPoint[] move = {
            new GuidedPoint(-1000, 0, 75, 0), new GuidedPoint(150, 10, 25, 0), new GuidedPoint(0, 10, 50, 0),
            new GuidedPoint(-75, 10, 12.5f, 0), new GuidedPoint(0, 10, 25, 0), new GuidedPoint(15, 10, 6.25f, 0),
            new GuidedPoint(0, 10, 0, 0) };
        Assert.Equal(150, Tool.Path(.1f, move), 2);
        Assert.Equal(-75, Tool.Path(.3f, move), 2);
        Assert.Equal(15, Tool.Path(.5f, move), 2);
        Assert.Equal(0, Tool.Path(.8f, move), 2);

        // The fade waits for exactly 0 and 1.
        Assert.Equal(0f, Tool.TweenValues(1, 0, 250, 250));
        // When its last two arguments are equal, TweenValues must return its second argument
        // exactly; 0.1f * 3 is a float product, so this also holds for values that are not round.
        Assert.Equal(1f, Tool.TweenValues(0, 1, 0.1f * 3, 0.1f * 3));
    }

    [Fact]
    public void Scenes_join_and_leave_through_the_manager_update()
    {
        using EngineGame game = new EngineGame();
        SceneManager manager = game.Scene_Manager;
        Scene scene = new Scene(manager, "Menu");
        // Add_Scene only queues the scene, and Find_Scene does not see it until the next frame's
        // manager update.
        manager.Add_Scene(scene);
        Assert.Null(manager.Find_Scene("Menu"));
        game.RunOneFrame();
        Assert.Same(scene, manager.Find_Scene("Menu"));

        // Removal is queued in the same way: after one frame the scene is gone and
        // Scenes_to_Remove has been emptied.
        manager.Remove_Scene("Menu");
        game.RunOneFrame();
        Assert.Null(manager.Find_Scene("Menu"));
        Assert.Empty(manager.Scenes_to_Remove);
    }

    [Fact]
    public void Renderer_draws_an_image_through_a_layer_and_a_camera_into_the_back_buffer()
    {
        using EngineGame game = new EngineGame();
        SceneManager manager = game.Scene_Manager;
        Scene scene = new Scene(manager, "Scene");
        manager.Add_Scene(scene);

        // The camera covers the whole screen with a blue background, and its rendering is attached
        // to the SystemScreen so its output reaches the back buffer.
        Camera camera = new Camera();
        camera.Screen.Width = camera.View.Width = 320;
        camera.Screen.Height = camera.View.Height = 240;
        camera.BG_Color = new COLOR(0, 0, 1);
        camera.Add_to_Scene(scene);
        camera.Rendering.Add_to_Camera(manager.SystemScreen);

        Layer layer = new Layer();
        // The layer's x of 100 and the image's y of 50 put the 20x20 red square at (100,50) to
        // (119,69), so (110,60) is red while (10,10) and (125,60) show the background.
        layer.Pos.X = 100;
        layer.Add_to_Camera(camera);
        Image image = new Image(game.Solid(20, 20, Color.Red));
        image.Pos.Y = 50;
        image.Add_to_Layer(layer);

        // The scene was only queued by Add_Scene, so frames must run before anything of it is
        // drawn.
        game.RunOneFrame();
        game.RunOneFrame();

        Assert.Equal(Color.Red, game.Pixel(110, 60));
        Assert.Equal(Color.Blue, game.Pixel(10, 10));
        Assert.Equal(Color.Blue, game.Pixel(125, 60));

        // The view turned half round about the middle of the screen.
        camera.View.Rtn.Z = MathHelper.Pi;
        // Turning by pi about (160,120) sends (x, y) to (320 - x, 240 - y), so the square moves to
        // (201,171) to (220,190); (210,180) turns red and (110,60) shows the background.
        camera.View.Rtn_Cntr = new Vector3(160, 120, 0);
        game.RunOneFrame();
        Assert.Equal(Color.Red, game.Pixel(210, 180));
        Assert.Equal(Color.Blue, game.Pixel(110, 60));
    }

    [Fact]
    public void Animation_counts_the_cels_of_its_framesets_and_a_one_shot_play_ends_on_the_last()
    {
        Animation animation = new Animation();
        Frameset frameset = new Frameset(0, 0, 40, 20, 2, 1);
        // Adding the frameset raises the animation's FrameCount to 2, and removing it at the end
        // brings the count back to 0.
        frameset.Add_to_Animation(animation);
        Assert.Equal(2, animation.FrameCount);

        // The renderer gets no scene and Process is called directly, so each call advances the
        // animation by hand. The first call lands on frame 2, the last one, and the next call
        // stops the one-shot play there.
        Animations2DRenderer renderer = new Animations2DRenderer(null);
        animation.Play();
        renderer.Process(animation);
        Assert.Equal(2, animation.CurrentFrame);
        renderer.Process(animation);
        Assert.True(animation.Stopped);
        Assert.Equal(2, animation.CurrentFrame);

        frameset.Remove_From_Animation(animation);
        Assert.Equal(0, animation.FrameCount);
    }

    [Fact]
    public void Text_lays_out_a_string_as_glyph_images()
    {
        using EngineGame game = new EngineGame();
        Text text = new Text(game.Solid(72, 32, Color.White));
        // The expected results show C, A and B mapping to stop frames 3, 1 and 2, '?' giving no
        // glyph, and '/' moving the next glyph to a new line. The x of 19 fits 24-pixel glyphs (72
        // / 3) stepped by 24 - 5, and the y of 32 is the texture height.
        text.Set_CharacterChart('/', "ABC", 1);
        text.H_Padding = -5;
        text.Set_Text("CA?/B");

        Image[] glyphs = text.Body.Images.ToArray();
        Assert.Equal(3, glyphs.Length);
        Assert.Equal(new[] { 3, 1, 2 }, glyphs.Select(g => g.CurrentAnimation.StopFrame));
        Assert.Equal(new[] { 0f, 19f, 0f }, glyphs.Select(g => g.Pos.X));
        Assert.Equal(new[] { 0f, 0f, 32f }, glyphs.Select(g => g.Pos.Y));

        // Setting new text replaces the earlier glyphs rather than adding to them.
        text.Set_Text("B");
        Assert.Single(text.Body.Images);
    }

    /// <summary>
    /// Its field default of 0.5 differs from the 0.25 that gets saved, so loading back the default
    /// would fail the round-trip check.
    /// </summary>
    public class Saved : SavedData
    {
        public float Level = 0.5f;
    }

    [Fact]
    public void StorageManager_saves_finds_and_loads_on_the_device_player_1_picked()
    {
        // Pointing StorageDevice.Root at a fresh temp directory lets the test look for the written
        // file on disk, apart from other runs.
        StorageDevice.Root = Directory.CreateTempSubdirectory().FullName;
        PlayerManager players = new PlayerManager();
        StorageManager storage = new StorageManager(new ControllerManager(), players);
        storage.Set_Container("Saved Data");

        // With no player added, Update picks no device, so General_Storage stays null and Save
        // writes no file.
        storage.Update();
        Assert.Null(storage.General_Storage);
        storage.Save(new Saved(), typeof(Saved), "Settings");
        Assert.False(storage.File_Exists("Settings"));

        // Once player one's controller is added, the next Update picks a device, and files go
        // under Root, then the container, then the file name.
        players.Add_Player(new Controller(PlayerIndex.One));
        storage.Update();
        Assert.NotNull(storage.General_Storage);
        storage.Save(new Saved { Level = 0.25f }, typeof(Saved), "Settings");
        Assert.True(File.Exists(Path.Combine(StorageDevice.Root, "Saved Data", "Settings")));
        Assert.True(storage.File_Exists("Settings"));
        Assert.Equal(0.25f, ((Saved)storage.Load(typeof(Saved), "Settings")).Level);

        // Switching the container changes where File_Exists looks, so the file saved under "Saved
        // Data" is not found under "Ratings".
        storage.Set_Container("Ratings");
        Assert.False(storage.File_Exists("Settings"));
    }
}
