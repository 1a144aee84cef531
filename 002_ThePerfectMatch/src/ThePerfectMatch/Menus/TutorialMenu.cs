using GameFrame;
using GameFrame.Nodes.Elements;
using GameFrame.Nodes;
using System;
using ThePerfectMatch.Objects;
using ThePerfectMatch.Scenes;

namespace ThePerfectMatch.Menus;

internal class TutorialMenu : Menu
{
    // Node Vars
    private GuiAction Header, Help, Descriptions, Overview, Overview_Description, MatchMaking, MatchMaking_Description, Appearance, Appearance_Description, Interests, Interests_Description,
        Personality, Personality_Description, InterviewsP1, InterviewsP1_Description, InterviewsP2, InterviewsP2_Description, MatchPot, MatchPot_Description, ShowsOver, ShowsOver_Description, Tips, Tips_Description;
    private Text Header_Text, Overview_Text, MatchMaking_Text, Appearance_Text, Interests_Text, Personality_Text, InterviewsP1_Text, InterviewsP2_Text, MatchPot_Text, ShowsOver_Text, Tips_Text;
    private Timer Scene_Timer;
    private Frame Description_Frame = new Frame();
    private Selection Overview_Selection, MatchMaking_Selection, Appearance_Selection, Interests_Selection, Personality_Selection, InterviewsP1_Selection, InterviewsP2_Selection, MatchPot_Selection, ShowsOver_Selection, Tips_Selection;
    private Selectables Main_Selections;
    private Selector Main_Selector;

    public TutorialMenu(GameFrame.SceneManager scene_manager, string name) : base(scene_manager, name)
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

        // Pop in Overview Selection box
        if (Scene_Timer.Get_Time() == TimeSpan.FromSeconds(1.5))
        {
            Main_Selector.Body.PopIn_Timer.Play();
            Scene_Timer.Set_Limit(TimeSpan.FromSeconds(2));
            Scene_Timer.Resume();
        }
        // Pop in Descriptions
        if (Scene_Timer.Get_Time() == TimeSpan.FromSeconds(2))
        {
            Descriptions.PopIn_Timer.Play();
            Scene_Timer.Set_Limit(TimeSpan.FromSeconds(2.5));
            Scene_Timer.Resume();
        }
        // Move Header to top
        if (Scene_Timer.Get_Time() == TimeSpan.FromSeconds(2.5))
        {
            Header.MoveY_Timer.Play();
            Scene_Timer.Set_Limit(TimeSpan.FromSeconds(3));
            Scene_Timer.Resume();
        }
        // Pop in Help button
        if (Scene_Timer.Get_Time() == TimeSpan.FromSeconds(3))
        {
            Help.PopIn_Timer.Play();
            Scene_Timer.Set_Limit(TimeSpan.FromSeconds(3.5));
            Scene_Timer.Resume();
        }

        // The animations are stepped every frame, whether or not their timers have started.
        Header.Move_Y();
        Help.Pop_In();
        Main_Selector.Body.Pop_In();
        Descriptions.Pop_In();

        // End Entering State
        if (Scene_Timer.Get_Time() == TimeSpan.FromSeconds(3.5))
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
        // Exited is set right away, so the base Exit commits the next mode on the first Exiting
        // frame.
        Exited = true;
        base.Exit();
    }

    // Controller inputs
    public override void Controller_Input()
    {
        // Move Selector
        if (Controller_in_Use.DPadLeft_Down() || Controller_in_Use.LeftThumbstickLeft_Down())
        {
            Main_Selector.Move_Minus();
        }
        if (Controller_in_Use.DPadRight_Down() || Controller_in_Use.LeftThumbstickRight_Down())
        {
            Main_Selector.Move_Plus();
        }

        // Exit Menu
        if (Delay_Timer.Get_Time() == TimeSpan.FromSeconds(0) && Controller_in_Use.B_Down())
        {
            // During a show, B returns to Pause; otherwise it returns to Main.
            if (MainGameScene.InGameShow)
            {
                Fade_to_GameMode(GameScene.GameModes.Pause);
            }
            else  Fade_to_GameMode(GameScene.GameModes.Main);

            Delay_Timer.Play();
            Sound_Pop2.Play(Settings.EffectLevel);
        }
    }
}
