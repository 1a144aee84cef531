using System;
using GameFrame;
using GameFrame.Nodes;
using GameFrame.Nodes.Elements;
using Microsoft.Xna.Framework;
using ThePerfectMatch.Objects;
using ThePerfectMatch.Scenes;

namespace ThePerfectMatch.Menus;

/// <summary>
/// After the winner, when a perfect match ended the show early: tells so and lists the match
/// makers still active, who lost their chance, then goes to the outro. A skips.
/// </summary>
internal class PrematureEndMenu : Menu
{
    private GuiAction Header, Info;
    private Text Header_Text;
    private Frame Info_Frame = new Frame();
    private Image Help;
    private Timer Scene_Timer;

    public PrematureEndMenu(SceneManager scene_manager, string name) : base(scene_manager, name)
    {
    }

    /// <summary>
    /// The header at the top, the notice and one name a line below it, the skip help at the bottom.
    /// </summary>
    public override void Load()
    {
        base.Load();

        Header_Text = Create_Text("A Perfect Match!");
        Header_Text.Body.Pos = new Vector3(-152, -16, 0);
        Header = new GuiAction(Settings, this, Scene_Layer, Header_Text.Body);
        Header.General_Frame.Pos = new Vector3(640, 120, 0);

        Text notice = Create_Text("The show has ended early./Out of the running:");
        notice.Body.Pos = new Vector3(-237.5f, -100, 0);
        Info_Frame.Add_Frame(notice.Body);
        for (int num = 0; num < MainGameScene.Game_Show.Active_MatchMakers.Count; num++)
        {
            Text name = Create_Text(MainGameScene.Game_Show.Active_MatchMakers[num].Name);
            name.Body.Pos = new Vector3(-9.5f * MainGameScene.Game_Show.Active_MatchMakers[num].Name.Length, 20 + 50 * num, 0);
            Info_Frame.Add_Frame(name.Body);
        }
        Info = new GuiAction(Settings, this, Scene_Layer, Info_Frame);
        Info.General_Frame.Pos = new Vector3(640, 360, 0);

        foreach (GuiAction panel in new GuiAction[] { Header, Info })
        {
            panel.PopIn_Timer.Set_Limit(TimeSpan.FromSeconds(0.5));
            panel.PopOut_Timer.Set_Limit(TimeSpan.FromSeconds(0.5));
        }

        Help = new Image(Load_Texture2D("Game/Menus/Help_Skip"));
        Help.Pos = new Vector3(640, 670, 0);
        Help.Pos_Cntr = new Vector3(.5f, .5f, 0);
        Scene_Layer.Add_Image(Help);

        Scene_Timer = new Timer(Time_Manager);
        Scene_Timer.Set_Limit(TimeSpan.FromSeconds(1.5));
        Scene_Timer.OnLimitReach = LimitAction.Hold;
    }

    public override void Update()
    {
        base.Update();
    }

    // Header at 1.5 s, the notice and names at 2 s, entered at 2.5 s.
    public override void Enter()
    {
        if (Init)
        {
            Scene_Layer.IsActive = true;
            Scene_Timer.Play();
            Init = false;
        }

        if (Scene_Timer.Get_Time() == TimeSpan.FromSeconds(1.5))
        {
            Header.PopIn_Timer.Play();
            Scene_Timer.Set_Limit(TimeSpan.FromSeconds(2));
            Scene_Timer.Resume();
        }
        if (Scene_Timer.Get_Time() == TimeSpan.FromSeconds(2))
        {
            Info.PopIn_Timer.Play();
            Scene_Timer.Set_Limit(TimeSpan.FromSeconds(2.5));
            Scene_Timer.Resume();
        }

        Header.Pop_In();
        Info.Pop_In();

        if (Scene_Timer.Get_Time() == TimeSpan.FromSeconds(2.5))
        {
            Entered = true;
        }
        base.Enter();
    }

    // The notice stays up for 4 s.
    public override void Run()
    {
        if (Init)
        {
            Scene_Timer.Set_Limit(TimeSpan.FromSeconds(4));
            Scene_Timer.Play();
            Init = false;
        }

        if (Scene_Timer.Get_Time() == TimeSpan.FromSeconds(4))
        {
            Switch_to_GameMode(GameScene.GameModes.Outro);
        }
        base.Run();
    }

    // The notice pops out, the header 0.25 s later, and at 0.75 s the fade to the outro starts.
    public override void Exit()
    {
        if (Init)
        {
            Info.PopOut_Timer.Play();
            Scene_Timer.Set_Limit(TimeSpan.FromSeconds(0.25));
            Scene_Timer.Play();
            Init = false;
        }

        if (Scene_Timer.Get_Time() == TimeSpan.FromSeconds(0.25))
        {
            Header.PopOut_Timer.Play();
            Scene_Timer.Set_Limit(TimeSpan.FromSeconds(0.75));
            Scene_Timer.Resume();
        }

        Header.Pop_Out();
        Info.Pop_Out();

        if (Scene_Timer.Get_Time() == TimeSpan.FromSeconds(0.75))
        {
            Fade_to_GameMode(GameScene.GameModes.Outro);
        }
        base.Exit();
    }

    public override void Controller_Input()
    {
        if (Controller_in_Use.A_Down())
        {
            Fade_to_GameMode(GameScene.GameModes.Outro);
        }
    }
}
