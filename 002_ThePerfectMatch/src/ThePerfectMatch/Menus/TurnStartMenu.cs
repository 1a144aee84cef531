using GameFrame;
using GameFrame.Nodes.Elements;
using GameFrame.Nodes;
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
            // No interaction here: the first Run frame requests the change right away, which leads
            // straight into Exit.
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
            // The exit plays in reverse order: info out at 0, header at 0.25, fade to
            // CandidateSelect at 0.75 s.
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
