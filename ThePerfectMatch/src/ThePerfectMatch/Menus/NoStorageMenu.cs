/*
 * Shows a notice that no storage is available. The panel pops in at 1.5 s, and the menu counts as
 * entered at 2 s, when its 0.5 s pop ends. The entrance runs from one scene timer held at each
 * limit, so each cue fires once. After that, A fades to Main.
 */
using GameFrame;
using GameFrame.Nodes;
using ThePerfectMatch.Objects;
using ThePerfectMatch.Scenes;
using System;

namespace ThePerfectMatch.Menus;

internal class NoStorageMenu : Menu
{
    // Node Vars
    private GuiAction NoStorage;
    private Timer Scene_Timer;

    public NoStorageMenu(SceneManager scene_manager, string name) : base(scene_manager, name)
    {
       
    }

    /// <summary>
    /// The no-storage notice in the middle of the screen; it pops in over 0.5 s.
    /// </summary>
    public override void Load()
    {
        base.Load();

        NoStorage = Create_Gui(Scene_Layer, "Game/Menus/Desc_NoStorage", 640, 360);
        NoStorage.PopIn_Timer.Set_Limit(TimeSpan.FromSeconds(0.5));

        Scene_Timer = new Timer(Time_Manager);
        Scene_Timer.Set_Limit(TimeSpan.FromSeconds(1.5));
        Scene_Timer.OnLimitReach = LimitAction.Hold;
    }

    public override void Update()
    {
        base.Update();
    }

    public override void Enter()
    {
        if (Init)
        {
            Scene_Layer.IsActive = true;
            Scene_Timer.Play();
            Init = false;
        }

        // Pop in NoStorage screen
        if (Scene_Timer.Get_Time() == TimeSpan.FromSeconds(1.5))
        {
            NoStorage.PopIn_Timer.Play();
            // Raising the limit to 2 s and resuming lets the check below fire once, just as the
            // pop-in finishes.
            Scene_Timer.Set_Limit(TimeSpan.FromSeconds(2));
            Scene_Timer.Resume();
        }
        NoStorage.Pop_In();

        // End Entering State
        if (Scene_Timer.Get_Time() == TimeSpan.FromSeconds(2))
        {
            Entered = true;
        }
        base.Enter();
    }
    public override void Run()
    {
        if (Init)
        {
            Init = false;
        }
        base.Run();
    }

    public override void Exit()
    {
        if (Init)
        {
            Init = false;
        }
        base.Exit();
    }

    // Controller inputs
    public override void Controller_Input()
    {
        // Press A to continue (not needed in actual game)
        if (Delay_Timer.Get_Time() == TimeSpan.FromSeconds(0) && Controller_in_Use.A_Down())
        {
            Fade_to_GameMode(GameScene.GameModes.Main);
            // Starting Delay_Timer keeps another A from counting until the timer is back at zero.
            Delay_Timer.Play();
            Sound_Pop1.Play(Settings.EffectLevel);
        }
    }

    public override void On_End_Of_Fade()
    {
        // Unused
    }
}
