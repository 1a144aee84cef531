/*
 * An outro sequence: two hosts slide in and speak, then slide away as the logo drops in and
 * leaves, before a fade to the main mode. Enter, Run and Exit each use Init for a one-time setup
 * and share one held Scene_Timer. Each stage is keyed to the timer reaching its current limit
 * exactly, and the next stage raises that limit. Pressing A at any point fades straight to the
 * main mode.
 */
using GameFrame;
using GameFrame.Nodes.Elements;
using GameFrame.Nodes;
using ThePerfectMatch.Objects;
using ThePerfectMatch.Scenes;
using System;
using Microsoft.Xna.Framework;

namespace ThePerfectMatch.Menus;

internal class OutroMenu : Menu
{
    // Object Vars
    private MaleHost Male_Host;
    private FemaleHost Female_Host;

    // Node Controls
    private Image Help;
    private Frame Logo_Frame;
    private GuiAction Logo, Logo_BG, Logo_The, Logo_Perfect, Logo_Match;
    private Timer Scene_Timer;
    private string[] Assets;

    public OutroMenu(SceneManager scene_manager, string name) : base(scene_manager, name)
    {
       
    }

    /// <summary>
    /// The hosts wait off screen at each side; the big logo waits hidden above the screen until
    /// the exit brings it down.
    /// </summary>
    public override void Load()
    {
        base.Load();

        Male_Host = new MaleHost(Settings, this);
        Female_Host = new FemaleHost(Settings, this);
        foreach (Host host in new Host[] { Male_Host, Female_Host })
        {
            host.Parts.Add_to_Layer(Scene_Layer);
            // Both hosts start at the same point; the finish values of -300 and 300 set in Enter
            // send them to opposite sides.
            host.Parts.General_Frame.Pos = new Vector3(640, 420, 0);
            host.Set_MoveIn();
        }

        // A null layer keeps each logo part off the scene layer; the frame below gathers them,
        // with The and Match offset from the centred background and Perfect.
        Logo_BG = Create_Gui(null, "Game/Menus/Logo/Logo_BG", 0, 0);
        Logo_The = Create_Gui(null, "Game/Menus/Logo/Logo_The", -150, -60);
        Logo_Perfect = Create_Gui(null, "Game/Menus/Logo/Logo_Perfect", 0, 0);
        Logo_Match = Create_Gui(null, "Game/Menus/Logo/Logo_Match", 100, 70);
        Logo_Frame = new Frame();
        foreach (GuiAction part in new GuiAction[] { Logo_BG, Logo_The, Logo_Perfect, Logo_Match })
        {
            Logo_Frame.Add_Frame(part.General_Frame);
        }
        // The assembled logo becomes one panel on the scene layer, and it stays hidden until Exit
        // turns it on.
        Logo = new GuiAction(Settings, this, Scene_Layer, Logo_Frame);
        Logo.Img.IsActive = false;
        Logo.General_Frame.Pos = new Vector3(640, 260, 0);
        // The drop runs from -685 to 50 over 1 s, once Exit plays MoveY_Timer.
        Logo.MoveY_Start = -685;
        Logo.MoveY_Finish = 50;
        Logo.MoveY_Timer.Set_Limit(TimeSpan.FromSeconds(1));

        Help = new Image(Load_Texture2D("Game/Menus/Help_Skip"));
        Help.Pos = new Vector3(640, 670, 0);
        Help.Pos_Cntr = new Vector3(.5f, .5f, 0);
        Scene_Layer.Add_Image(Help);

        Scene_Timer = new Timer(Time_Manager);
        Scene_Timer.Set_Limit(TimeSpan.FromSeconds(1.5));
        // The exact time checks in Enter, Run and Exit rely on the time holding at the limit; each
        // stage raises the limit and resumes.
        Scene_Timer.OnLimitReach = LimitAction.Hold;
    }

    public override void Update()
    {
        base.Update();
    }

    public override void Enter()
    {
        // Menu.Enter sets Init back to true when entry ends, and Menu.Update sets it when exiting
        // begins, so each phase gets one setup call.
        if (Init)
        {
            Scene_Layer.IsActive = true;
            Scene_Timer.Play();
            Init = false;
        }

        // Move Hosts in and say first line.
        if (Scene_Timer.Get_Time() == TimeSpan.FromSeconds(1.5))
        {
            Host_Cue.Set_Random_SpokeLast();
            Host_Cue.Say_Next(this, Settings.VoiceLevel, HostScript.Line.Outro1);
            Male_Host.Set_MoveIn();
            Male_Host.Parts.MoveX_Finish = -300;
            Male_Host.Parts.MoveX_Timer.Play();
            Female_Host.Set_MoveIn();
            Female_Host.Parts.MoveX_Finish = 300;
            Female_Host.Parts.MoveX_Timer.Play();
            // The next check comes at 2.5 s, 1 s after the hosts start moving.
            Scene_Timer.Set_Limit(TimeSpan.FromSeconds(2.5));
            Scene_Timer.Resume();
        }

        // Called every frame, so the slides advance while their timers run.
        Male_Host.Parts.Move_X();
        Female_Host.Parts.Move_X();

        // Enter as soon as line is done reciting.
        if (Scene_Timer.Get_Time() == TimeSpan.FromSeconds(2.5) && Host_Cue.Is_NotTalking())
        {
            Entered = true;
        }
        // A press fades to the main mode even before entry ends. The same check repeats in Exit
        // and in Controller_Input, and Controller_Input only runs once Menu.Enter has added the
        // input event.
        if (Controller_in_Use.A_Down())
        {
            Fade_to_GameMode(GameScene.GameModes.Main);
        }
        base.Enter();
    }
    public override void Run()
    {
        if (Init)
        {
            // This picks an Outro1 variant numbered from 1 up to Outro1's line count, never the same
            // as the last line used.
            Host_Cue.Say_Next_Specific(this, Settings.VoiceLevel, HostScript.Line.Outro1, Tool.Get_NonRepeatedNum(1, HostScript.LineCount[(int)HostScript.Line.Outro1], Host_Cue.Get_LastLineUsed()));
            // Run then waits 1 s on the timer and for the host to finish before it switches.
            Scene_Timer.Set_Limit(TimeSpan.FromSeconds(1));
            Scene_Timer.Play();
            Init = false;
        }

        if (Scene_Timer.Get_Time() == TimeSpan.FromSeconds(1) && Host_Cue.Is_NotTalking())
        {
            // Switch_to_GameMode only records the mode; Menu.Update then moves this menu into
            // Exiting, so Exit plays before the change.
            Switch_to_GameMode(GameScene.GameModes.Main);
        }
        base.Run();
    }

    public override void Exit()
    {
        if (Init)
        {
            Host_Cue.Set_Random_SpokeLast(); 
            Host_Cue.Say_Next(this, Settings.VoiceLevel, HostScript.Line.Outro2);
            // The logo is active from the start of the exit, but it stays above the screen until
            // its drop starts at 1 s.
            Logo.Img.IsActive = true;
            Male_Host.Set_MoveOut();
            Male_Host.Parts.MoveX_Start = -300;
            Male_Host.Parts.MoveX_Timer.Play();
            Female_Host.Set_MoveOut();
            Female_Host.Parts.MoveX_Start = 300;
            Female_Host.Parts.MoveX_Timer.Play();
            Scene_Timer.Set_Limit(TimeSpan.FromSeconds(1));
            Scene_Timer.Play();
            Init = false;
        }
        // Exit timeline: at 0 s Outro2 plays and the hosts slide out; at 1 s the logo drops to 50;
        // at 2.75 s it moves on from 50 to 685; at 3.5 s it fades to the main mode.
        if (Scene_Timer.Get_Time() == TimeSpan.FromSeconds(1))
        {
            Logo.MoveY_Timer.Play();
            Scene_Timer.Set_Limit(TimeSpan.FromSeconds(2.75));
            Scene_Timer.Resume();
        }
        if (Scene_Timer.Get_Time() == TimeSpan.FromSeconds(2.75))
        {
            Logo.MoveY_Start = 50;
            Logo.MoveY_Finish = 685;
            Logo.Set_MoveOut();
            Logo.MoveY_Timer.Play();
            Scene_Timer.Set_Limit(TimeSpan.FromSeconds(3.5));
            Scene_Timer.Resume();
        }

        Male_Host.Parts.Move_X();
        Female_Host.Parts.Move_X();
        // Move_Y is called every frame, so it carries both the drop and the later exit.
        Logo.Move_Y();

        // Skip to next menu early.
        if (Scene_Timer.Get_Time() == TimeSpan.FromSeconds(3.5))
        {
            Fade_to_GameMode(GameScene.GameModes.Main);
        }
        if (Controller_in_Use.A_Down())
        {
            Fade_to_GameMode(GameScene.GameModes.Main);
        }
        base.Exit();
    }

    // Controller inputs
    public override void Controller_Input()
    {
        // Only reached after entry, when the input event is active.
        if (Controller_in_Use.A_Down())
        {
            Fade_to_GameMode(GameScene.GameModes.Main);
        }
    }
}
