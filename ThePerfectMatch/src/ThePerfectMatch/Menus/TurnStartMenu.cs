/*
 * A turn-start screen: it hands control to the next match maker, pops in a header and that
 * player's name, then pops them out and fades to candidate selection. Enter and Exit step one held
 * Scene_Timer through raised limits, and each stage fires when the time equals the current limit.
 * Run only requests a switch, and that request starts the exit.
 */
using GameFrame;
using GameFrame.Nodes.Elements;
using GameFrame.Nodes;
using Microsoft.Xna.Framework;
using System;
using ThePerfectMatch.Objects;
using ThePerfectMatch.Scenes;

namespace ThePerfectMatch.Menus;

internal class TurnStartMenu : Menu
{
    // Node Vars
    private GuiAction Header, Info;
    private Text Header_Text, Name_Text;
    private Timer Scene_Timer;
    private Frame Info_Frame = new Frame();

    public TurnStartMenu(SceneManager scene_manager, string name) : base(scene_manager, name)
    {
       
    }

    /// <summary>
    /// The turn goes to the first active match maker yet to take one this round, who gets the
    /// pad; the header and that match maker's name pop in at the middle.
    /// </summary>
    public override void Load()
    {
        base.Load();

        GameShow game_show = MainGameScene.Game_Show;
        // Precondition: at least one active match maker has not taken a turn, because the result
        // is used unchecked below.
        game_show.Current_MatchMaker = game_show.Active_MatchMakers.Find(match_maker => !match_maker.TakenTurn);
        MainGameScene.Player_in_Control = game_show.Current_MatchMaker.Player_Info;
        // From here, input comes from that match maker's controller.
        Controller_in_Use = MainGameScene.Player_in_Control.Controller;

        Header_Text = Create_Text("Next Turn");
        // The x offset centres the text on the panel. "Next Turn" has 9 characters, and 9 × 9.5 is
        // about 85.
        Header_Text.Body.Pos = new Vector3(-85, -16, 0);
        Header = new GuiAction(Settings, this, Scene_Layer, Header_Text.Body);
        Header.General_Frame.Pos = new Vector3(640, 260, 0);

        Name_Text = Create_Text(game_show.Current_MatchMaker.Name);
        // The same centring rule: a 6-letter name starts at -57.
        Name_Text.Body.Pos = new Vector3(-9.5f * game_show.Current_MatchMaker.Name.Length, -16, 0);
        Info_Frame.Add_Frame(Name_Text.Body);
        Info = new GuiAction(Settings, this, Scene_Layer, Info_Frame);
        Info.General_Frame.Pos = new Vector3(640, 360, 0);

        foreach (GuiAction panel in new GuiAction[] { Header, Info })
        {
            // Both panels pop in and out in half a second.
            panel.PopIn_Timer.Set_Limit(TimeSpan.FromSeconds(0.5));
            panel.PopOut_Timer.Set_Limit(TimeSpan.FromSeconds(0.5));
        }

        Scene_Timer = new Timer(Time_Manager);
        // Entry timeline: wait 1.75 s, the header pops in, the name pops in at 3 s, and entry ends
        // at 5 s.
        Scene_Timer.Set_Limit(TimeSpan.FromSeconds(1.75));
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

        // Pop in header.
        if (Scene_Timer.Get_Time() == TimeSpan.FromSeconds(1.75))
        {
            Header.PopIn_Timer.Play();
            Scene_Timer.Set_Limit(TimeSpan.FromSeconds(3));
            Scene_Timer.Resume();
        }
        // Pop in info.
        if (Scene_Timer.Get_Time() == TimeSpan.FromSeconds(3))
        {
            Info.PopIn_Timer.Play();
            Scene_Timer.Set_Limit(TimeSpan.FromSeconds(5));
            Scene_Timer.Resume();
        }

        // Called every frame, so each pop advances once its timer plays.
        Header.Pop_In();
        Info.Pop_In();

        // End Entering State
        if (Scene_Timer.Get_Time() == TimeSpan.FromSeconds(5))
        {
            Entered = true;
        }
        base.Enter();
    }
    public override void Run()
    {
        if (Init)
        {
            // This only records the mode; Menu.Update then moves the menu into Exiting on the same
            // update.
            Switch_to_GameMode(GameScene.GameModes.Outro);
            Init = false;
        }
        base.Run();
    }

    public override void Exit()
    {
        if (Init)
        {
            // Pop out info.
            Info.PopOut_Timer.Play();
            // Exit timeline: the name pops out at 0 s, the header at 0.25 s, and the fade starts
            // at 0.75 s.
            Scene_Timer.Set_Limit(TimeSpan.FromSeconds(0.25));
            Scene_Timer.Play();
            Init = false;
        }
        if (Scene_Timer.Get_Time() == TimeSpan.FromSeconds(0.25))
        {
            // Pop out header.
            Header.PopOut_Timer.Play();
            Scene_Timer.Set_Limit(TimeSpan.FromSeconds(0.75));
            Scene_Timer.Resume();
        }
        Header.Pop_Out();
        Info.Pop_Out();
        if (Scene_Timer.Get_Time() == TimeSpan.FromSeconds(0.75))
        {
            Fade_to_GameMode(GameScene.GameModes.CandidateSelect);
        }
        base.Exit();
    }

    // Controller inputs
    public override void Controller_Input()
    {
        
    }
}
