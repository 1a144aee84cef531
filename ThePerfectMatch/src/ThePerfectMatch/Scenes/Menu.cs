using System;
using GameFrame;
using GameFrame.Nodes;
using GameFrame.Nodes.Elements;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using ThePerfectMatch.Objects;

namespace ThePerfectMatch.Scenes;

internal class Menu : Scene
{
    // Scene Vars
    public GameScene MainGameScene; 
    public Layer Scene_Layer = new Layer();
    public State CurrentState = State.Entering;
    private bool MenuInit = true;
    /// <summary>
    /// Init is a one-shot flag: each state's first frame does setup and clears it, and Enter sets
    /// it back before Running starts.
    /// </summary>
    public bool Init = true, Exited, Entered, StartingToExit = false;
    /// <summary>
    /// ChangingMenu: 0 = idle, 3 = switch requested, 1 = fade requested, 2 = exit under way. Only 1
    /// and 3 trigger the exit.
    /// </summary>
    public int ChangingMenu;
    public GameScene.GameModes Next_GameMode;
    public Controller Controller_in_Use;
    public OptionsData Settings;
    public SoundEffect Sound_Whoosh, Sound_Bounce, Sound_Pop1, Sound_Pop2, Sound_Dud, Sound_Swish1, Sound_Swish2, Sound_Click1, Sound_Click2;
    public HostCue Host_Cue;
    
    // Events (Continual)
    private Event Input = new Event();
    private Event OnEndOfFade = new Event();
    private Event TrialModeActive = new Event();
    private Event ContinualExecution = new Event();

    // Node Vars
    public Timer Delay_Timer;

    public enum State
    {
        Idle,
        Entering,
        Running,
        Exiting
    }

    public Menu(SceneManager scene_manager, string name) : base(scene_manager, name)
    {
        // Get current controller in use.
        if (MainGameScene.Player_in_Control != null) Controller_in_Use = MainGameScene.Player_in_Control.Controller;
        Host_Cue = MainGameScene.Host_Cue;
    }

    /// <summary>
    /// Runs before the constructor body (Scene's constructor calls it), so it finds GameScene
    /// itself. Every subclass Load calls this first.
    /// </summary>
    public override void Load()
    {
        MainGameScene = (GameScene)Scene_Manager.Find_Scene("GameScene");
        Settings = MainGameScene.Options_Settings;
        Host_Cue = MainGameScene.Host_Cue;
        if (MainGameScene.Player_in_Control != null) Controller_in_Use = MainGameScene.Player_in_Control.Controller;

        Sound_Whoosh = Load_Sound("Game/Audio/Effects/Whoosh");
        Sound_Bounce = Load_Sound("Game/Audio/Effects/Bounce");
        Sound_Pop1 = Load_Sound("Game/Audio/Effects/Pop_1");
        Sound_Pop2 = Load_Sound("Game/Audio/Effects/Pop_2");
        Sound_Dud = Load_Sound("Game/Audio/Effects/Dud");
        Sound_Swish1 = Load_Sound("Game/Audio/Effects/Swish_1");
        Sound_Swish2 = Load_Sound("Game/Audio/Effects/Swish_2");
        Sound_Click1 = Load_Sound("Game/Audio/Effects/Click_1");
        Sound_Click2 = Load_Sound("Game/Audio/Effects/Click_2");

        // Input waits this long after each accepted press, then goes back to zero.
        Delay_Timer = new Timer(Time_Manager);
        Delay_Timer.Set_Limit(TimeSpan.FromSeconds(0.5));
        Delay_Timer.OnLimitReach = LimitAction.No_Action;

        // Above the backdrop's screen (0), below the black screen (100).
        Scene_Layer.Pos.Z = 50;
        Scene_Layer.Add_to_Camera(MainGameScene.GameScreen);

        Input.Add_Effect(Controller_Input);
        OnEndOfFade.Add_CauseGroup(new CauseGroup(new EventCause[] { On_Fade }));
        OnEndOfFade.Add_Effect(On_End_Of_Fade);
        OnEndOfFade.Add_to_Manager(Event_Manager);
        TrialModeActive.Add_Effect(Trial_Mode);
        TrialModeActive.Add_to_Manager(Event_Manager);
        ContinualExecution.Add_Effect(Continual_Execution);
        ContinualExecution.Add_to_Manager(Event_Manager);
    }

    /// <summary>
    /// A text in the game's gold font, set up as LoadMenu sets up its own.
    /// </summary>
    public Text Create_Text(string text)
    {
        Text created = new Text(Load_Texture2D("Game/Fonts/Fontset_Sharp_Gold"));
        created.Set_CharacterChart('/', " ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz,.;:!?&$\"#@%*()'_-+=<>/\\|[]{}^`~0123456789", 1);
        created.H_Padding = -5;
        created.Set_Text(text);
        return created;
    }

    /// <summary>
    /// A panel of one graphic centred on (x, y), so that it pops and bounces about its middle; a
    /// null layer leaves it for a frame to hold.
    /// </summary>
    public GuiAction Create_Gui(Layer layer, string graphic, float x, float y)
    {
        GuiAction gui = new GuiAction(Settings, this, layer, graphic);
        gui.Img.Images[0].Pos_Cntr = new Vector3(.5f, .5f, 0);
        gui.General_Frame.Pos = new Vector3(x, y, 0);
        return gui;
    }

    /// <summary>
    /// The yes, no and unknown answer images of a question screen, hidden and centred in the
    /// frame, in a panel that slides in across the screen from the left.
    /// </summary>
    public GuiAction Create_Answer(Frame frame, out Image yes, out Image no, out Image unknown)
    {
        yes = new Image(Load_Texture2D("Game/Menus/Answer_Yes"));
        no = new Image(Load_Texture2D("Game/Menus/Answer_No"));
        unknown = new Image(Load_Texture2D("Game/Menus/Answer_Unknown"));
        foreach (Image answer in new Image[] { yes, no, unknown })
        {
            answer.Pos_Cntr = new Vector3(.5f, .5f, 0);
            answer.IsActive = false;
            frame.Add_Image(answer);
        }
        GuiAction panel = new GuiAction(Settings, this, Scene_Layer, frame);
        panel.General_Frame.Pos = new Vector3(640, 330, 5);
        panel.MoveX_Start = -1000;
        panel.MoveX_Timer.Set_Limit(TimeSpan.FromSeconds(0.5));
        return panel;
    }

    /// <summary>
    /// A selector entry: its title text and its description, which shows while it is current.
    /// </summary>
    public Selection Create_Selection(string title, string description, out GuiAction title_gui, out Text title_text, out GuiAction description_gui)
    {
        title_text = Create_Text(title);
        title_gui = new GuiAction(Settings, this, title_text.Body);
        description_gui = Create_Gui(null, description, 0, 0);
        description_gui.PopIn_Timer.Set_Limit(TimeSpan.FromSeconds(0.25));
        description_gui.PopOut_Timer.Set_Limit(TimeSpan.FromSeconds(0.25));
        Selection selection = new Selection(title_gui);
        selection.Add_Content(description_gui);
        return selection;
    }

    // Notes about the scene update.
    public override void Update()
    {
        if (IsActive)
        {
            base.Update();
            switch (CurrentState)
            {
                case State.Idle:
                    break;
                case State.Entering:
                    Enter();
                    break;
                case State.Running:
                    Run();
                    break;
                case State.Exiting:
                    // Init is reset only on the first Exiting frame, so the subclass Exit setup
                    // runs exactly once.
                    if (StartingToExit != true)
                    {
                        StartingToExit = true;
                        Init = true;
                    }
                    Exit();
                    break;
                default:
                    break;
            }
        }
        // This check runs even when the scene is inactive. Setting ChangingMenu to 2 makes sure
        // input is removed only once.
        if (Next_GameMode != GameScene.GameModes.NotSpecified)
        {
            if (ChangingMenu == 1 || ChangingMenu == 3)
            {
                CurrentState = State.Exiting;
                Input.Remove_From_Manager(Event_Manager);
                ChangingMenu = 2;
            }
        }  
    }

    // This function deals with initial information needed immediately for this scene.
    public virtual void Enter()
    {
        // While entering, MenuInit is cleared so Fade_to_GameMode will not fire until the menu is
        // fully entered or a change is pending.
        if (MenuInit)
        {
            MenuInit = false;
        }
        if (Entered)
        {
            CurrentState = State.Running;
            Input.Add_to_Manager(Event_Manager);
            Init = true;
            // Init is reset so that Run gets its own first-frame setup; MenuInit is reset so that
            // Exit can commit the mode change later.
            MenuInit = true;
        }
    }

    // This is the main scene operation.
    public virtual void Run()
    {
        
    }

    // This function primarily deals with what happens before the scene is removed.
    public virtual void Exit()
    {
        // The mode is committed only once, after the subclass reports Exited.
        if (Exited && MenuInit)
        {
            MainGameScene.Previous_Menu = MainGameScene.Previous_GameMode;
            MainGameScene.Current_GameMode = Next_GameMode;
            MenuInit = false;
        }
    }

    // Changing Menus
    // Switch to another menu after doing a full exit for specified menu.
    public void Switch_to_GameMode(GameScene.GameModes game_mode)
    {
        // Ignored unless no change is pending, so the first request wins.
        if (ChangingMenu == 0)
        {
            Next_GameMode = game_mode;
            ChangingMenu = 3;
        }
    }

    // Fades to next MenuMode.
    public void Fade_to_GameMode(GameScene.GameModes game_mode)
    {
        // The MenuInit check lets a fade start even while a change is pending; it is cleared so
        // the fade can start only once.
        if (MenuInit || ChangingMenu == 0 || ChangingMenu == 3)
        {
            MainGameScene.Previous_Menu = MainGameScene.Previous_GameMode;
            MainGameScene.Next_GameMode = game_mode;
            ChangingMenu = 1;
            MenuInit = false;
        }
    }

    public virtual void Controller_Input()
    {

    }

    public virtual void Trial_Mode()
    {
        TrialModeActive.Remove_From_Manager(Event_Manager);
    }

    public virtual void Continual_Execution()
    {

    }

    // Event used to check if specific requirements have been fulfilled.
    // Example: Used to detect black screen.
    public bool On_Fade()
    {
        // This is an exact float comparison, so it holds only once the black screen's opacity has
        // been clamped to exactly 1.
        if (MainGameScene.BlackScreen.Rendering.Opacity == 1f && Entered)
        {
            return true;
        }
        return false;
    }

    public virtual void On_End_Of_Fade()
    {
        OnEndOfFade.Remove_From_Manager(Event_Manager);
    }
}
