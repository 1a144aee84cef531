/*
 * Shows the tutorial: ten topics in a selector near the bottom of the screen, each with a
 * description page that shows while its topic is current. Load builds every topic through
 * Create_Selection, hands them to Selectables and a Selector, then moves the selector's
 * attachments frame into a panel of its own. Enter cues the selector, the pages, the header and
 * the help half a second apart from one held scene timer, and sets Entered at 3.5 s. Input then
 * moves the selector left or right, and B fades back.
 */
using GameFrame;
using GameFrame.Nodes.Elements;
using GameFrame.Nodes;
using Microsoft.Xna.Framework;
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
    /// <summary>
    /// Receives the selector's Attachments_Frame in Load, and the Descriptions panel wraps it, so
    /// popping that panel pops the pages.
    /// </summary>
    private Frame Description_Frame = new Frame();
    /// <summary>
    /// One selection per topic, each pairing a title panel with the description page built by
    /// Create_Selection.
    /// </summary>
    private Selection Overview_Selection, MatchMaking_Selection, Appearance_Selection, Interests_Selection, Personality_Selection, InterviewsP1_Selection, InterviewsP2_Selection, MatchPot_Selection, ShowsOver_Selection, Tips_Selection;
    private Selectables Main_Selections;
    private Selector Main_Selector;

    public TutorialMenu(GameFrame.SceneManager scene_manager, string name) : base(scene_manager, name)
    {
      
    }

    /// <summary>
    /// Header at the top, the ten topics in the selector at the bottom and the current topic's
    /// page in the middle.
    /// </summary>
    public override void Load()
    {
        base.Load();

        Header_Text = Create_Text("Tutorial");
        Header = new GuiAction(Settings, this, Scene_Layer, Header_Text.Body);
        Header.General_Frame.Pos = new Vector3(565, 40, 0);
        // The header moves from a Y offset of -200 to 0 over 0.5 s, starting when Enter plays its
        // timer at 2.5 s.
        Header.MoveY_Start = -200;
        Header.MoveY_Finish = 0;
        Header.MoveY_Timer.Set_Limit(TimeSpan.FromSeconds(0.5));

        // Each call returns the topic's Selection and fills its title panel, title text and
        // description panel through the out parameters. Every page pops in and out in 0.25 s.
        Overview_Selection = Create_Selection("Overview", "Game/Menus/Tutorial/Desc_Overview", out Overview, out Overview_Text, out Overview_Description);
        MatchMaking_Selection = Create_Selection("Match Making", "Game/Menus/Tutorial/Desc_MatchMaking", out MatchMaking, out MatchMaking_Text, out MatchMaking_Description);
        Appearance_Selection = Create_Selection("Appearance", "Game/Menus/Tutorial/Desc_Appearance", out Appearance, out Appearance_Text, out Appearance_Description);
        Interests_Selection = Create_Selection("Interests", "Game/Menus/Tutorial/Desc_Interests", out Interests, out Interests_Text, out Interests_Description);
        Personality_Selection = Create_Selection("Personality", "Game/Menus/Tutorial/Desc_Personality", out Personality, out Personality_Text, out Personality_Description);
        InterviewsP1_Selection = Create_Selection("Interviews P1", "Game/Menus/Tutorial/Desc_Interviews_P1", out InterviewsP1, out InterviewsP1_Text, out InterviewsP1_Description);
        InterviewsP2_Selection = Create_Selection("Interviews P2", "Game/Menus/Tutorial/Desc_Interviews_P2", out InterviewsP2, out InterviewsP2_Text, out InterviewsP2_Description);
        MatchPot_Selection = Create_Selection("Match Pot", "Game/Menus/Tutorial/Desc_MatchPot", out MatchPot, out MatchPot_Text, out MatchPot_Description);
        ShowsOver_Selection = Create_Selection("Shows Over", "Game/Menus/Tutorial/Desc_ShowsOver", out ShowsOver, out ShowsOver_Text, out ShowsOver_Description);
        Tips_Selection = Create_Selection("Tips", "Game/Menus/Tutorial/Desc_Tips", out Tips, out Tips_Text, out Tips_Description);

        // Overview comes first in this array.
        Main_Selections = new Selectables(this, new Selection[] { Overview_Selection, MatchMaking_Selection, Appearance_Selection, Interests_Selection, Personality_Selection,
            InterviewsP1_Selection, InterviewsP2_Selection, MatchPot_Selection, ShowsOver_Selection, Tips_Selection });
        Main_Selector = new Selector(Settings, this, Scene_Layer, Main_Selections);
        // The selector's body sits low at y 580 and pops in over 0.5 s, the first cue of Enter.
        Main_Selector.Body.General_Frame.Pos = new Vector3(640, 580, 0);
        Main_Selector.Body.PopIn_Timer.Set_Limit(TimeSpan.FromSeconds(0.5));

        // The pages pop in on their own panel, away from the selector.
        Main_Selector.Body_Frame.Remove_Frame(Main_Selector.Attachments_Frame);
        // From here on the pages follow the Descriptions panel at (640, 320) rather than the
        // selector body, and they pop in with that panel.
        Description_Frame.Add_Frame(Main_Selector.Attachments_Frame);
        Descriptions = new GuiAction(Settings, this, Scene_Layer, Description_Frame);
        Descriptions.General_Frame.Pos = new Vector3(640, 320, 0);
        Descriptions.PopIn_Timer.Set_Limit(TimeSpan.FromSeconds(0.5));

        Help = Create_Gui(Scene_Layer, "Game/Menus/Tutorial/Help_Tutorial", 640, 670);
        Help.PopIn_Timer.Set_Limit(TimeSpan.FromSeconds(0.5));

        Scene_Timer = new Timer(Time_Manager);
        Scene_Timer.Set_Limit(TimeSpan.FromSeconds(1.5));
        // Hold rests the time on each limit, which the exact comparisons in Enter rely on. Each
        // cue there raises the limit by 0.5 s and resumes, so it fires once.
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
            // The header's slide starts once the selector and pages are in. The help pops in last,
            // at 3 s, and its 0.5 s pop ends as Entered is set at 3.5 s.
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
            // With Entered set, the base Enter moves to Running, starts input and resets Init for
            // Run.
            Entered = true;
        }
        base.Enter();
    }
    public override void Run()
    {
        if (Init)
        {
            // Run has no setup of its own, and the menu waits in Running until a B press requests
            // a fade.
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
            // Unlike the B press below, selector moves are not held back by Delay_Timer.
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

            // Starting Delay_Timer keeps another B from counting until the timer is back at zero.
            Delay_Timer.Play();
            Sound_Pop2.Play(Settings.EffectLevel);
        }
    }
}
