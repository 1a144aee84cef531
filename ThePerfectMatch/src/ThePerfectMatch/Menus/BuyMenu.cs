/*
 * Shows the buy screen. Its description panel pops in at 1.5 s, the button help at 2 s, and the
 * menu counts as entered at 2.5 s. Enter drives this from one scene timer that holds at its limit.
 * Each cue fires when the time sits exactly on the limit, then raises the limit and resumes, so it
 * fires once. After that the base Menu routes input here: A requests the purchase and fades to
 * Splash, and B fades to Exit.
 */
using GameFrame;
using GameFrame.Nodes;
using ThePerfectMatch.Objects;
using ThePerfectMatch.Scenes;
using System;

namespace ThePerfectMatch.Menus;

internal class BuyMenu : Menu
{
    // Node Vars
    private GuiAction Buy, Help;
    private Timer Scene_Timer;

    public BuyMenu(SceneManager scene_manager, string name) : base(scene_manager, name)
    {
       
    }

    /// <summary>
    /// The buy panel in the middle, the button help at the bottom; each pops in over 0.5 s.
    /// </summary>
    public override void Load()
    {
        base.Load();

        Buy = Create_Gui(Scene_Layer, "Game/Menus/Desc_Buy", 640, 320);
        Buy.PopIn_Timer.Set_Limit(TimeSpan.FromSeconds(0.5));
        Help = Create_Gui(Scene_Layer, "Game/Menus/Help_Buy", 640, 670);
        Help.PopIn_Timer.Set_Limit(TimeSpan.FromSeconds(0.5));

        Scene_Timer = new Timer(Time_Manager);
        Scene_Timer.Set_Limit(TimeSpan.FromSeconds(1.5));
        // Hold rests the time on each limit, which the exact comparisons in Enter rely on.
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

        // Pop in buy screen
        if (Scene_Timer.Get_Time() == TimeSpan.FromSeconds(1.5))
        {
            Buy.PopIn_Timer.Play();
            Scene_Timer.Set_Limit(TimeSpan.FromSeconds(2));
            Scene_Timer.Resume();
        }
        // Pop in buttons
        if (Scene_Timer.Get_Time() == TimeSpan.FromSeconds(2))
        {
            Help.PopIn_Timer.Play();
            Scene_Timer.Set_Limit(TimeSpan.FromSeconds(2.5));
            Scene_Timer.Resume();
        }
        Buy.Pop_In();
        Help.Pop_In();

        // End Entering State
        if (Scene_Timer.Get_Time() == TimeSpan.FromSeconds(2.5))
        {
            Entered = true;
        }
        // Once Entered is set, this moves the menu to Running and starts input.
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
        // Buy/No Buy
        if (Delay_Timer.Get_Time() == TimeSpan.FromSeconds(0))
        {
            // Presses count only while Delay_Timer is at zero, and each accepted press starts it.
            if (Controller_in_Use.A_Down())
            {
                // The purchase is requested, and then the game returns to the Splash screen.
                MainGameScene.Purchase_Game();
                Fade_to_GameMode(GameScene.GameModes.Splash);
                Delay_Timer.Play();
                Sound_Pop1.Play(Settings.EffectLevel);
            }

            // Exit to Xbox Dashboard
            if (Controller_in_Use.B_Down())
            {
                // If A and B land in the same frame, Fade_to_GameMode ignores this second request
                // and the Splash fade stands, though both sounds play.
                Fade_to_GameMode(GameScene.GameModes.Exit);
                Delay_Timer.Play();
                Sound_Pop2.Play(Settings.EffectLevel);
            }        
        }    
    }

    public override void On_End_Of_Fade()
    {
        // Unused
    }
}
