/*
 * Runs the game's whole screen flow as one scene holding a mode state machine. On each mode change
 * it tears down the previous menu scene, adds the menu for the new mode, swaps or keeps the
 * backdrop scene and picks a music track. Every change goes through a fade: a caller sets
 * Next_GameMode, Update starts a fade-out once the screen is fully faded in, FadeBlackScreen
 * tweens the black camera's opacity on an event, and only when it reports FadedOut does Update
 * adopt the new mode and rebuild. A 0.75 second hold then starts the fade back in, while Update
 * also applies overscan, screen offset and music volume from the shared Options_Settings.
 * Purchase_Game and its two callbacks send a purchase through the XNA Guide.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using GameFrame;
using GameFrame.Nodes;
using GameFrame.Nodes.Devices;
using ThePerfectMatch.Menus;
using ThePerfectMatch.Backdrops;
using ThePerfectMatch.Objects;
using System.Xml.Serialization;
using Microsoft.Xna.Framework.Storage;

namespace ThePerfectMatch.Scenes
{
    /// <summary>
    /// Exposes its mode, option, player, track and camera state as public fields, so the pending
    /// mode can be set from outside and is acted on by the next Update.
    /// </summary>
    public class GameScene : Scene
    {

        

        #region Attributes

        /// <summary>
        /// Every value but NotSpecified has a case in Update's switch that opens a menu, except
        /// Exit, which ends the game. NotSpecified in Next_GameMode means no change is pending.
        /// </summary>
        public enum GameModes
        {
            NotSpecified,
            OverscanSetup, Load, Splash, Main, Options, Ratings, Tutorial, Exit, GameSetup,
            ShowIntro, ContestantIntro, ShowTitle, RoundStart, RoundEnd, TurnStart, CandidateSelect, Candidate,
            Contestant, Pause, MatchUpStart, MakeMatch, MatchResults, MatchPotResults, Winner, PrematureEnd, Outro, NoStorage, Sell,

        }

        /// <summary>
        /// One full transition runs FadedIn, then FadingOut (set by Update when a mode is pending),
        /// then FadedOut (set by FadeBlackScreen at opacity 1), then Idle (set by Update after the
        /// rebuild), then FadingIn (set by Update when the hold timer ends), and back to FadedIn
        /// (set by FadeBlackScreen at opacity 0).
        /// </summary>
        public enum TransitionStatus
        {
            Idle, FadingIn, FadedIn, FadingOut, FadedOut
        }


        /// <summary>
        /// All menus and backdrops render into this camera, which renders into the system screen;
        /// it is disposed and re-added on every mode change, so whatever it showed must be
        /// reattached afterwards.
        /// </summary>
        public Camera GameScreen;
        /// <summary>
        /// Overlay whose Rendering.Opacity is tweened for every fade; it is attached to GameScreen
        /// from the start of a fade-out until the end of the following fade-in.
        /// </summary>
        public Camera BlackScreen;
        private Camera WhiteScreen;

        private Timer GameTimer;

        public GameShow Game_Show;

        /// <summary>
        /// Set by ShowIntro and Pause and cleared on entering Main; Main reads it to reset the
        /// storage flag, and Update reads it to decide whether missing storage forces the NoStorage
        /// mode.
        /// </summary>
        public bool InGameShow = false;
        /// <summary>
        /// The mode being shown; it only takes the value of Next_GameMode while Transition_Status
        /// is FadedOut.
        /// </summary>
        public GameModes Current_GameMode = GameModes.NotSpecified;
        /// <summary>
        /// Starts at Load, so the first active Update opens the load menu; it is reset to
        /// NotSpecified once each requested mode has been built.
        /// </summary>
        public GameModes Next_GameMode = GameModes.Load;
        /// <summary>
        /// The mode last built; whenever it differs from Current_GameMode, Update rebuilds the
        /// screen.
        /// </summary>
        public GameModes Previous_GameMode = GameModes.NotSpecified;

        /// <summary>
        /// Names under which the current menu and backdrop scenes are added to Scene_Manager, so
        /// they can be found and removed by name later.
        /// </summary>
        public string MenuID = "NotSpecified";
        public string BackdropID = "NotSpecified";

        /// <summary>
        /// Names removed on the next mode change; a backdrop is replaced only when its name differs
        /// from the one held here, otherwise the same backdrop scene is kept.
        /// </summary>
        public string Previous_MenuID = "NotSpecified";
        public string Previous_BackdropID = "NotSpecified";

        /// <summary>
        /// Records the mode that was showing when Update forced NoStorage.
        /// </summary>
        public GameModes Previous_Menu = GameModes.NotSpecified;

        private Event StartUp;
        private Event TransitionFade;

        /// <summary>
        /// Starts as FadedOut so the very first mode is adopted at once, with no fade-out before
        /// it.
        /// </summary>
        public TransitionStatus Transition_Status = TransitionStatus.FadedOut;
        /// <summary>
        /// Holds the screen covered for 0.75 seconds after a rebuild before the fade-in begins.
        /// </summary>
        private Timer Transition_Timer;
        private Timer WhiteScreen_Timer;
        /// <summary>
        /// Its 0.25 second limit is the length of each fade; it is played at the start of both the
        /// fade-out and the fade-in, and FadeBlackScreen reads its elapsed time.
        /// </summary>
        public Timer BlackScreen_Timer;

        public Song Background_Music;
        public Song Music_LeadIn;
        public Song Music_Loop;
        public Song Track1;
        public Song Track2;
        public Song Track3;
        public Song Track4;
        public Song Track5;
        public Song Track6;
        public Song Track7;

        /// <summary>
        /// Set to Player_1 on entering Main and removed from Player_Manager on Splash;
        /// Purchase_Game reads its profile and controller, so it must be non-null when a purchase
        /// is started.
        /// </summary>
        public Player Player_in_Control;
        public Player Original_Player_in_Control;

        /// <summary>
        /// The live settings: handed to GameShow in Load and read on every Update for overscan,
        /// offset and music volume. The default set is a separate fresh OptionsData that
        /// Reset_Settings_to_Default copies from.
        /// </summary>
        public OptionsData Options_Settings = new OptionsData();
        public OptionsData Default_Options_Settings = new OptionsData();

        private float Audio_Fades = 1;
        /// <summary>
        /// The level last pushed to MediaPlayer.Volume, so the volume is written only on frames
        /// where the option has changed.
        /// </summary>
        private float Previous_MusicLevel;

        public HostCue Host_Cue;



        #endregion

        #region Functions



        /// <summary>
        /// Does no setup of its own; cameras, tracks, events and timers are all created in Load,
        /// which must run before the first Update.
        /// </summary>
        public GameScene(SceneManager scene_manager, string name)
          : base(scene_manager, name)
        {

        }           



        /// <summary>
        /// Builds the game show object, loads seven tracks, creates three cameras, registers two
        /// event effects and creates four timers; Update and the event effects use all of these.
        /// </summary>
        public override void Load()
        {
            Game_Show = new GameShow(Options_Settings);

            // Seeds the last-applied level from the current option, so the first Update writes
            // MediaPlayer.Volume only if the option changes.
            Previous_MusicLevel = Options_Settings.MusicLevel;
            

            Storage_Manager.Set_Container("Saved Data");

            Track1 = Load_Song("Game/Audio/Music/Track1");
            Track2 = Load_Song("Game/Audio/Music/Track2");
            Track3 = Load_Song("Game/Audio/Music/Track3");
            Track4 = Load_Song("Game/Audio/Music/Track4");
            Track5 = Load_Song("Game/Audio/Music/Track5");
            Track6 = Load_Song("Game/Audio/Music/Track6");
            Track7 = Load_Song("Game/Audio/Music/Track7");
            // Background_Music has to be non-null before Update calls Equals on it in the cases
            // that keep a track already playing.
            Background_Music = Track1;

            Host_Cue = new HostCue(this);

            // A 1280 by 720 screen and view placed at 640, 360 with its position and scale centres
            // at .5; Update overwrites Scl and Pos.X and Pos.Y on every frame from the options.
            GameScreen = new Camera();
            GameScreen.Add_to_Scene(this);
            GameScreen.Rendering.Add_to_Camera(Scene_Manager.SystemScreen);
            GameScreen.BG_Color.r = 1;
            GameScreen.BG_Color.g = 1;
            GameScreen.BG_Color.b = 1;
            GameScreen.Screen.Pos.Z = 0;
            GameScreen.Screen.Width = 1280;
            GameScreen.Screen.Height = 720;
            GameScreen.View.Width = 1280;
            GameScreen.View.Height = 720;
            GameScreen.Screen.Pos.X = 640;
            GameScreen.Screen.Pos.Y = 360;
            GameScreen.Screen.Pos_Cntr.X = .5f;
            GameScreen.Screen.Pos_Cntr.Y = .5f;

            GameScreen.Screen.Scl_Cntr.X = .5f;
            GameScreen.Screen.Scl_Cntr.Y = .5f;

            // Its view is only 10 by 10 against a 1280 by 720 screen. Its background components
            // start at 1 here and StartingUp sets them to 0 once Main is reached; it sits at Z 100
            // inside GameScreen.
            BlackScreen = new Camera();
            BlackScreen.BG_Color.r = 1;
            BlackScreen.BG_Color.g = 1;
            BlackScreen.BG_Color.b = 1;
            BlackScreen.Screen.Width = 1280;
            BlackScreen.Screen.Height = 720;
            BlackScreen.View.Width = 10;
            BlackScreen.View.Height = 10;
            BlackScreen.Add_to_Scene(this);
            BlackScreen.Rendering.Add_to_Camera(GameScreen);
            BlackScreen.Screen.Pos.Z = 100;


            // Laid out like BlackScreen, one Z step above it at 101.
            WhiteScreen = new Camera();
            WhiteScreen.BG_Color.r = 1;
            WhiteScreen.BG_Color.g = 1;
            WhiteScreen.BG_Color.b = 1;
            WhiteScreen.Screen.Width = 1280;
            WhiteScreen.Screen.Height = 720;
            WhiteScreen.View.Width = 10;
            WhiteScreen.View.Height = 10;
            WhiteScreen.Add_to_Scene(this);
            WhiteScreen.Rendering.Add_to_Camera(GameScreen);
            WhiteScreen.Screen.Pos.Z = 101;


            // FadeBlackScreen runs as an effect of this event, so fades advance only when
            // Event_Manager runs the event.
            TransitionFade = new Event();
            TransitionFade.Add_Effect(FadeBlackScreen);
            TransitionFade.Add_to_Manager(Event_Manager);


            // StartingUp runs as this event's effect and unregisters the event itself once its
            // work is done.
            StartUp = new Event();
            StartUp.Add_Effect(StartingUp);
            StartUp.Add_to_Manager(Event_Manager);

            SystemScreen.Debug.Display(Scene_Manager);
            SystemScreen.Debugging = true;

            
            
            
            // Three second limit for the white screen.
            WhiteScreen_Timer = new Timer(Time_Manager);
            WhiteScreen_Timer.Set_Limit(TimeSpan.FromSeconds(3));
            WhiteScreen_Timer.OnLimitReach = LimitAction.Clear;

            BlackScreen_Timer = new Timer(Time_Manager);
            BlackScreen_Timer.Set_Limit(TimeSpan.FromSeconds(.25));
            BlackScreen_Timer.OnLimitReach = LimitAction.Clear;

            // Ten second timer, started immediately.
            GameTimer = new Timer(Time_Manager);
            GameTimer.Set_Limit(TimeSpan.FromSeconds(10));
            GameTimer.OnLimitReach = LimitAction.Clear;
            GameTimer.Play();

            // Not played here; Update plays it when a mode is built after a fade-out, including
            // the very first mode.
            Transition_Timer = new Timer(Time_Manager);
            Transition_Timer.Set_Limit(TimeSpan.FromSeconds(.75));
            Transition_Timer.OnLimitReach = LimitAction.Clear;
        }


        /// <summary>
        /// Does nothing while the scene is inactive. Within a frame the order matters: start a
        /// pending fade-out, adopt the pending mode once FadedOut, rebuild if the mode changed,
        /// start the fade-in when the hold ends, then apply the options and the storage check.
        /// </summary>
        public override void Update()
        {
            if (IsActive)
            {
                base.Update();


                #region Screen Transitions
                // A fade-out begins only from FadedIn, so a mode requested during a fade-in waits
                // until it finishes. The black screen is reattached because FadeBlackScreen
                // detached it at the end of the last fade-in.
                if (Next_GameMode != GameModes.NotSpecified && Transition_Status == TransitionStatus.FadedIn)
                {
                    Transition_Status = GameScene.TransitionStatus.FadingOut;

                    BlackScreen.Rendering.Add_to_Camera(GameScreen);
                    BlackScreen_Timer.Play();
                }

                // At start-up the status is FadedOut and Next_GameMode is Load, so the first
                // active Update sets Current_GameMode to Load without any fade-out.
                if (Transition_Status == TransitionStatus.FadedOut)
                {
                    Current_GameMode = Next_GameMode;
                }

                // The rebuild disposes GameScreen and purges every 2D camera and animation, then
                // hooks GameScreen back to the system screen. Anything meant to survive, such as a
                // kept backdrop, must be reattached afterwards, which Keep_Backdrop does.
                if (Previous_GameMode != Current_GameMode)
                {
                    Tool.Dispose(GameScreen);
                    Scene_Manager.Graphics_2D.Purge_Cameras();
                    Scene_Manager.Animations_2D.Purge_Animations();

                    GameScreen.Add_to_Scene(this);
                    GameScreen.Rendering.Add_to_Camera(Scene_Manager.SystemScreen);

                    // After a completed fade-out, this starts the hold timer and moves to Idle.
                    // The black screen is added again after the purge so the screen stays covered
                    // while the new menu is built.
                    if (Transition_Status == TransitionStatus.FadedOut)
                    {
                        Transition_Timer.Play();
                        Transition_Status = GameScene.TransitionStatus.Idle;
                        BlackScreen.Rendering.Add_to_Camera(GameScreen);
                    }

                    // Each menu case follows the same pattern: choose a track, set MenuID and
                    // BackdropID, remove the previous menu scene by name, add the new menu scene,
                    // then replace the backdrop only if its name changed, otherwise reattach it.
                    // Cases that compare Background_Music first keep an already current track
                    // playing; the others restart it with MediaPlayer.Play.
                    switch (Current_GameMode)
                    {
                        case GameModes.OverscanSetup:
                            if (!Background_Music.Equals(Track1))
                            {
                                Background_Music = Track1;
                                MediaPlayer.Play(Background_Music);
                            }

                            MenuID = "OverscanSetup";
                            BackdropID = "StarBackdrop";

                            Scene_Manager.Remove_Scene(Previous_MenuID);
                            Scene_Manager.Add_Scene(new OverscanSetup(Scene_Manager, MenuID));

                            if (Previous_BackdropID != BackdropID)
                            {
                                Scene_Manager.Remove_Scene(Previous_BackdropID);
                                Scene_Manager.Add_Scene(new StarBackdrop(Scene_Manager, BackdropID));
                            }
                            else
                            {
                                Keep_Backdrop(BackdropID);
                            }
                            break;
                        // Only the menu is replaced; no track or backdrop is chosen, so BackdropID
                        // keeps its earlier value, which is "NotSpecified" on the first run.
                        case GameModes.Load:
                            MenuID = "LoadMenu";

                            Scene_Manager.Remove_Scene(Previous_MenuID);
                            Scene_Manager.Add_Scene(new LoadMenu(Scene_Manager, MenuID));
                            break;
                        // Always restarts Track1, removes the player in control from
                        // Player_Manager, and clears both the general storage reference and the
                        // flag that blocks it.
                        case GameModes.Splash:
                            Background_Music = Track1;
                            MediaPlayer.Play(Background_Music);

                            if (Player_in_Control != null)
                            {
                                Player_Manager.Remove_Player(Player_in_Control);
                                Player_in_Control = null;
                            }

                            Storage_Manager.General_Storage = null;
                            Storage_Manager.NoGeneralStorage = false;

                            MenuID = "SplashMenu";
                            BackdropID = "StarBackdrop";

                            Scene_Manager.Remove_Scene(Previous_MenuID);
                            Scene_Manager.Add_Scene(new SplashMenu(Scene_Manager, MenuID));

                            if (Previous_BackdropID != BackdropID)
                            {
                                Scene_Manager.Remove_Scene(Previous_BackdropID);
                                Scene_Manager.Add_Scene(new StarBackdrop(Scene_Manager, BackdropID));
                            }
                            else
                            {
                                Keep_Backdrop(BackdropID);
                            }



                            break;
                        // Player_1 becomes the player in control, and players 2 to 4 are removed
                        // and their slots nulled.
                        case GameModes.Main:
                            Player_in_Control = Player_Manager.Player_1;

                            // Leaving a game show (InGameShow still true) with the storage device
                            // missing or disconnected resets NoGeneralStorage to false after
                            // ShowIntro set it to true; with a connected device the flag keeps its
                            // value.
                            if (Storage_Manager.General_Storage != null)
                            {
                                if (Storage_Manager.General_Storage.IsConnected == false && InGameShow == true)
                                {
                                    Storage_Manager.NoGeneralStorage = false;
                                }
                            }
                            else
                            {
                                if (InGameShow == true)
                                {
                                    Storage_Manager.NoGeneralStorage = false;
                                }
                            }

                            // Cleared only after the checks above have read it.
                            InGameShow = false;

                            if (Player_Manager.Player_2 != null)
                            {
                                Player_Manager.Remove_Player(Player_Manager.Player_2);
                                Player_Manager.Player_2 = null;
                            }

                            if (Player_Manager.Player_3 != null)
                            {
                                Player_Manager.Remove_Player(Player_Manager.Player_3);
                                Player_Manager.Player_3 = null;
                            }

                            if (Player_Manager.Player_4 != null)
                            {
                                Player_Manager.Remove_Player(Player_Manager.Player_4);
                                Player_Manager.Player_4 = null;
                            }

                            // Coming back to Main from OverscanSetup or Splash leaves Track1
                            // playing without a restart.
                            if (!Background_Music.Equals(Track1))
                            {
                                Background_Music = Track1;
                                MediaPlayer.Play(Background_Music);
                            }


                            MenuID = "MainMenu";
                            BackdropID = "StarBackdrop";

                            Scene_Manager.Remove_Scene(Previous_MenuID);
                            Scene_Manager.Add_Scene(new MainMenu(Scene_Manager, MenuID));

                            if (Previous_BackdropID != BackdropID)
                            {
                                Scene_Manager.Remove_Scene(Previous_BackdropID);
                                Scene_Manager.Add_Scene(new StarBackdrop(Scene_Manager, BackdropID));
                            }
                            else
                            {
                                Keep_Backdrop(BackdropID);
                            }

                            break;
                        case GameModes.Options:
                            Background_Music = Track2;
                            MediaPlayer.Play(Background_Music);

                            MenuID = "OptionsMenu";
                            BackdropID = "PinBackdrop";

                            Scene_Manager.Remove_Scene(Previous_MenuID);
                            Scene_Manager.Add_Scene(new OptionsMenu(Scene_Manager, MenuID));

                            if (Previous_BackdropID != BackdropID)
                            {
                                Scene_Manager.Remove_Scene(Previous_BackdropID);
                                Scene_Manager.Add_Scene(new PinBackdrop(Scene_Manager, BackdropID));
                            }
                            else
                            {
                                Keep_Backdrop(BackdropID);
                            }

                            break;
                        case GameModes.Ratings:
                            Background_Music = Track2;
                            MediaPlayer.Play(Background_Music);

                            MenuID = "RatingsMenu";
                            BackdropID = "SparkleBackdrop";

                            Scene_Manager.Remove_Scene(Previous_MenuID);
                            Scene_Manager.Add_Scene(new RatingsMenu(Scene_Manager, MenuID));

                            if (Previous_BackdropID != BackdropID)
                            {
                                Scene_Manager.Remove_Scene(Previous_BackdropID);
                                Scene_Manager.Add_Scene(new SparkleBackdrop(Scene_Manager, BackdropID));
                            }
                            else
                            {
                                Keep_Backdrop(BackdropID);
                            }

                            break;
                        case GameModes.Tutorial:
                            Background_Music = Track2;
                            MediaPlayer.Play(Background_Music);

                            MenuID = "TutorialMenu";
                            BackdropID = "QuestionBackdrop";

                            Scene_Manager.Remove_Scene(Previous_MenuID);
                            Scene_Manager.Add_Scene(new TutorialMenu(Scene_Manager, MenuID));

                            if (Previous_BackdropID != BackdropID)
                            {
                                Scene_Manager.Remove_Scene(Previous_BackdropID);
                                Scene_Manager.Add_Scene(new QuestionBackdrop(Scene_Manager, BackdropID));
                            }
                            else
                            {
                                Keep_Backdrop(BackdropID);
                            }

                            break;
                        case GameModes.GameSetup:
                            Background_Music = Track4;
                            MediaPlayer.Play(Background_Music);

                            MenuID = "GameSetupMenu";
                            BackdropID = "PingBackdrop";

                            Scene_Manager.Remove_Scene(Previous_MenuID);
                            Scene_Manager.Add_Scene(new GameSetupMenu(Scene_Manager, MenuID));

                            if (Previous_BackdropID != BackdropID)
                            {
                                Scene_Manager.Remove_Scene(Previous_BackdropID);
                                Scene_Manager.Add_Scene(new PingBackdrop(Scene_Manager, BackdropID));
                            }
                            else
                            {
                                Keep_Backdrop(BackdropID);
                            }

                            break;
                        // Marks the start of a game show: InGameShow turns on, which arms the
                        // storage check at the end of Update, and NoGeneralStorage is set to true.
                        case GameModes.ShowIntro:

                            InGameShow = true;
                            Storage_Manager.NoGeneralStorage = true;

                            Background_Music = Track3;
                            MediaPlayer.Play(Background_Music);

                            MenuID = "ShowIntroMenu";
                            BackdropID = "StarBackdrop";

                            Scene_Manager.Remove_Scene(Previous_MenuID);
                            Scene_Manager.Add_Scene(new ShowIntroMenu(Scene_Manager, MenuID));

                            if (Previous_BackdropID != BackdropID)
                            {
                                Scene_Manager.Remove_Scene(Previous_BackdropID);
                                Scene_Manager.Add_Scene(new StarBackdrop(Scene_Manager, BackdropID));
                            }
                            else
                            {
                                Keep_Backdrop(BackdropID);
                            }
                            break;
                        // No track is chosen, so whatever the previous mode started keeps playing.
                        case GameModes.ContestantIntro:
                            MenuID = "ContestantIntroMenu";
                            BackdropID = "PingBackdrop";

                            Scene_Manager.Remove_Scene(Previous_MenuID);
                            Scene_Manager.Add_Scene(new ContestantIntroMenu(Scene_Manager, MenuID));

                            if (Previous_BackdropID != BackdropID)
                            {
                                Scene_Manager.Remove_Scene(Previous_BackdropID);
                                Scene_Manager.Add_Scene(new PingBackdrop(Scene_Manager, BackdropID));
                            }
                            else
                            {
                                Keep_Backdrop(BackdropID);
                            }

                            break;
                        // The track from the previous mode is left playing here as well.
                        case GameModes.ShowTitle:
                            MenuID = "ShowTitleMenu";
                            BackdropID = "StarBackdrop";

                            Scene_Manager.Remove_Scene(Previous_MenuID);
                            Scene_Manager.Add_Scene(new ShowTitleMenu(Scene_Manager, MenuID));

                            if (Previous_BackdropID != BackdropID)
                            {
                                Scene_Manager.Remove_Scene(Previous_BackdropID);
                                Scene_Manager.Add_Scene(new StarBackdrop(Scene_Manager, BackdropID));
                            }
                            else
                            {
                                Keep_Backdrop(BackdropID);
                            }

                            break;
                        case GameModes.RoundStart:
                            Background_Music = Track5;
                            MediaPlayer.Play(Background_Music);

                            MenuID = "RoundStartMenu";
                            BackdropID = "PingBackdrop";

                            Scene_Manager.Remove_Scene(Previous_MenuID);
                            Scene_Manager.Add_Scene(new RoundStartMenu(Scene_Manager, MenuID));

                            if (Previous_BackdropID != BackdropID)
                            {
                                Scene_Manager.Remove_Scene(Previous_BackdropID);
                                Scene_Manager.Add_Scene(new PingBackdrop(Scene_Manager, BackdropID));
                            }
                            else
                            {
                                Keep_Backdrop(BackdropID);
                            }

                            break;
                        case GameModes.RoundEnd:
                            Background_Music = Track5;
                            MediaPlayer.Play(Background_Music);

                            MenuID = "RoundEndMenu";
                            BackdropID = "PingBackdrop";

                            Scene_Manager.Remove_Scene(Previous_MenuID);
                            Scene_Manager.Add_Scene(new RoundEndMenu(Scene_Manager, MenuID));

                            if (Previous_BackdropID != BackdropID)
                            {
                                Scene_Manager.Remove_Scene(Previous_BackdropID);
                                Scene_Manager.Add_Scene(new PingBackdrop(Scene_Manager, BackdropID));
                            }
                            else
                            {
                                Keep_Backdrop(BackdropID);
                            }

                            break;
                        case GameModes.TurnStart:
                            Background_Music = Track3;
                            MediaPlayer.Play(Background_Music);

                            MenuID = "TurnStartMenu";
                            BackdropID = "PingBackdrop";

                            Scene_Manager.Remove_Scene(Previous_MenuID);
                            Scene_Manager.Add_Scene(new TurnStartMenu(Scene_Manager, MenuID));

                            if (Previous_BackdropID != BackdropID)
                            {
                                Scene_Manager.Remove_Scene(Previous_BackdropID);
                                Scene_Manager.Add_Scene(new PingBackdrop(Scene_Manager, BackdropID));
                            }
                            else
                            {
                                Keep_Backdrop(BackdropID);
                            }

                            break;
                        // Track3 is kept running if TurnStart or ShowIntro already started it, and
                        // is restarted only when another track is playing.
                        case GameModes.CandidateSelect:
                            if (!Background_Music.Equals(Track3))
                            {
                                Background_Music = Track3;
                                MediaPlayer.Play(Background_Music);
                            }

                            MenuID = "CandidateSelectMenu";
                            BackdropID = "StarBackdrop";

                            Scene_Manager.Remove_Scene(Previous_MenuID);
                            Scene_Manager.Add_Scene(new CandidateSelectMenu(Scene_Manager, MenuID));

                            if (Previous_BackdropID != BackdropID)
                            {
                                Scene_Manager.Remove_Scene(Previous_BackdropID);
                                Scene_Manager.Add_Scene(new StarBackdrop(Scene_Manager, BackdropID));
                            }
                            else
                            {
                                Keep_Backdrop(BackdropID);
                            }

                            break;
                        case GameModes.Candidate:
                            Background_Music = Track6;
                            MediaPlayer.Play(Background_Music);

                            MenuID = "CandidateMenu";
                            BackdropID = "BigHeartBackdrop";

                            Scene_Manager.Remove_Scene(Previous_MenuID);
                            Scene_Manager.Add_Scene(new CandidateMenu(Scene_Manager, MenuID));

                            if (Previous_BackdropID != BackdropID)
                            {
                                Scene_Manager.Remove_Scene(Previous_BackdropID);
                                Scene_Manager.Add_Scene(new BigHeartBackdrop(Scene_Manager, BackdropID));
                            }
                            else
                            {
                                Keep_Backdrop(BackdropID);
                            }
                            break;
                        case GameModes.Contestant:
                            Background_Music = Track7;
                            MediaPlayer.Play(Background_Music);

                            MenuID = "ContestantMenu";
                            BackdropID = "SmallHeartBackdrop";

                            Scene_Manager.Remove_Scene(Previous_MenuID);
                            Scene_Manager.Add_Scene(new ContestantMenu(Scene_Manager, MenuID));

                            if (Previous_BackdropID != BackdropID)
                            {
                                Scene_Manager.Remove_Scene(Previous_BackdropID);
                                Scene_Manager.Add_Scene(new SmallHeartBackdrop(Scene_Manager, BackdropID));
                            }
                            else
                            {
                                Keep_Backdrop(BackdropID);
                            }

                            break;
                        case GameModes.MatchUpStart:
                            Background_Music = Track4;
                            MediaPlayer.Play(Background_Music);

                            MenuID = "MatchUpStartMenu";
                            BackdropID = "PingBackdrop";

                            Scene_Manager.Remove_Scene(Previous_MenuID);
                            Scene_Manager.Add_Scene(new MatchUpStartMenu(Scene_Manager, MenuID));

                            if (Previous_BackdropID != BackdropID)
                            {
                                Scene_Manager.Remove_Scene(Previous_BackdropID);
                                Scene_Manager.Add_Scene(new PingBackdrop(Scene_Manager, BackdropID));
                            }
                            else
                            {
                                Keep_Backdrop(BackdropID);
                            }

                            break;
                        // The track from MatchUpStart or an earlier mode carries on.
                        case GameModes.MakeMatch:
                            MenuID = "MakeMatchMenu";
                            BackdropID = "PingBackdrop";

                            Scene_Manager.Remove_Scene(Previous_MenuID);
                            Scene_Manager.Add_Scene(new MakeMatchMenu(Scene_Manager, MenuID));

                            if (Previous_BackdropID != BackdropID)
                            {
                                Scene_Manager.Remove_Scene(Previous_BackdropID);
                                Scene_Manager.Add_Scene(new PingBackdrop(Scene_Manager, BackdropID));
                            }
                            else
                            {
                                Keep_Backdrop(BackdropID);
                            }

                            break;
                        // MatchResults, MatchPotResults, Winner and PrematureEnd share Track4 and
                        // never restart it while it is already playing.
                        case GameModes.MatchResults:
                            if (!Background_Music.Equals(Track4))
                            {
                                Background_Music = Track4;
                                MediaPlayer.Play(Background_Music);
                            }

                            MenuID = "MatchResultsMenu";
                            BackdropID = "SmallHeartBackdrop";

                            Scene_Manager.Remove_Scene(Previous_MenuID);
                            Scene_Manager.Add_Scene(new MatchResultsMenu(Scene_Manager, MenuID));

                            if (Previous_BackdropID != BackdropID)
                            {
                                Scene_Manager.Remove_Scene(Previous_BackdropID);
                                Scene_Manager.Add_Scene(new SmallHeartBackdrop(Scene_Manager, BackdropID));
                            }
                            else
                            {
                                Keep_Backdrop(BackdropID);
                            }

                            break;
                        case GameModes.MatchPotResults:
                            if (!Background_Music.Equals(Track4))
                            {
                                Background_Music = Track4;
                                MediaPlayer.Play(Background_Music);
                            }

                            MenuID = "MatchPotResultsMenu";
                            BackdropID = "PingBackdrop";

                            Scene_Manager.Remove_Scene(Previous_MenuID);
                            Scene_Manager.Add_Scene(new MatchPotResultsMenu(Scene_Manager, MenuID));

                            if (Previous_BackdropID != BackdropID)
                            {
                                Scene_Manager.Remove_Scene(Previous_BackdropID);
                                Scene_Manager.Add_Scene(new PingBackdrop(Scene_Manager, BackdropID));
                            }
                            else
                            {
                                Keep_Backdrop(BackdropID);
                            }

                            break;
                        case GameModes.Winner:
                            if (!Background_Music.Equals(Track4))
                            {
                                Background_Music = Track4;
                                MediaPlayer.Play(Background_Music);
                            }

                            MenuID = "WinnerMenu";
                            BackdropID = "PingBackdrop";

                            if (!Background_Music.Equals(Track4))
                            {
                                Background_Music = Track4;
                                MediaPlayer.Play(Background_Music);
                            }

                            Scene_Manager.Remove_Scene(Previous_MenuID);
                            Scene_Manager.Add_Scene(new WinnerMenu(Scene_Manager, MenuID));

                            if (Previous_BackdropID != BackdropID)
                            {
                                Scene_Manager.Remove_Scene(Previous_BackdropID);
                                Scene_Manager.Add_Scene(new PingBackdrop(Scene_Manager, BackdropID));
                            }
                            else
                            {
                                Keep_Backdrop(BackdropID);
                            }

                            break;
                        case GameModes.PrematureEnd:
                            if (!Background_Music.Equals(Track4))
                            {
                                Background_Music = Track4;
                                MediaPlayer.Play(Background_Music);
                            }

                            MenuID = "PrematureEndMenu";
                            BackdropID = "PingBackdrop";

                            if (!Background_Music.Equals(Track4))
                            {
                                Background_Music = Track4;
                                MediaPlayer.Play(Background_Music);
                            }

                            Scene_Manager.Remove_Scene(Previous_MenuID);
                            Scene_Manager.Add_Scene(new PrematureEndMenu(Scene_Manager, MenuID));

                            if (Previous_BackdropID != BackdropID)
                            {
                                Scene_Manager.Remove_Scene(Previous_BackdropID);
                                Scene_Manager.Add_Scene(new PingBackdrop(Scene_Manager, BackdropID));
                            }
                            else
                            {
                                Keep_Backdrop(BackdropID);
                            }

                            break;
                        case GameModes.Outro:
                            if (!Background_Music.Equals(Track3))
                            {
                                Background_Music = Track3;
                                MediaPlayer.Play(Background_Music);
                            }

                            MenuID = "OutroMenu";
                            BackdropID = "StarBackdrop";

                            Scene_Manager.Remove_Scene(Previous_MenuID);
                            Scene_Manager.Add_Scene(new OutroMenu(Scene_Manager, MenuID));

                            if (Previous_BackdropID != BackdropID)
                            {
                                Scene_Manager.Remove_Scene(Previous_BackdropID);
                                Scene_Manager.Add_Scene(new StarBackdrop(Scene_Manager, BackdropID));
                            }
                            else
                            {
                                Keep_Backdrop(BackdropID);
                            }

                            break;
                        // Pause sets InGameShow again, so the storage check at the end of Update
                        // stays armed while the pause menu is up.
                        case GameModes.Pause:
                            InGameShow = true;

                            Background_Music = Track6;
                            MediaPlayer.Play(Background_Music);

                            MenuID = "PauseMenu";
                            BackdropID = "PingBackdrop";

                            Scene_Manager.Remove_Scene(Previous_MenuID);
                            Scene_Manager.Add_Scene(new PauseMenu(Scene_Manager, MenuID));

                            if (Previous_BackdropID != BackdropID)
                            {
                                Scene_Manager.Remove_Scene(Previous_BackdropID);
                                Scene_Manager.Add_Scene(new PingBackdrop(Scene_Manager, BackdropID));
                            }
                            else
                            {
                                Keep_Backdrop(BackdropID);
                            }

                            break;
                        // Reached automatically through the storage check at the end of Update;
                        // Previous_Menu holds the mode that was interrupted.
                        case GameModes.NoStorage:
                            Background_Music = Track6;
                            MediaPlayer.Play(Background_Music);

                            MenuID = "NoStorageMenu";
                            BackdropID = "PingBackdrop";

                            Scene_Manager.Remove_Scene(Previous_MenuID);
                            Scene_Manager.Add_Scene(new NoStorageMenu(Scene_Manager, MenuID));

                            if (Previous_BackdropID != BackdropID)
                            {
                                Scene_Manager.Remove_Scene(Previous_BackdropID);
                                Scene_Manager.Add_Scene(new PingBackdrop(Scene_Manager, BackdropID));
                            }
                            else
                            {
                                Keep_Backdrop(BackdropID);
                            }

                            break;
                        // Removes both scenes by their previous names and exits. MenuID and
                        // BackdropID are left as they were, so the bookkeeping below copies back
                        // the same names.
                        case GameModes.Exit:
                            Scene_Manager.Remove_Scene(Previous_BackdropID);
                            Scene_Manager.Remove_Scene(Previous_MenuID);
                            Scene_Manager.Exit_Game();

                            break;
                        case GameModes.Sell:
                            Background_Music = Track6;
                            MediaPlayer.Play(Background_Music);

                            MenuID = "BuyMenu";
                            BackdropID = "SmallHeartBackdrop";

                            Scene_Manager.Remove_Scene(Previous_MenuID);
                            Scene_Manager.Add_Scene(new BuyMenu(Scene_Manager, MenuID));

                            if (Previous_BackdropID != BackdropID)
                            {
                                Scene_Manager.Remove_Scene(Previous_BackdropID);
                                Scene_Manager.Add_Scene(new SmallHeartBackdrop(Scene_Manager, BackdropID));
                            }
                            else
                            {
                                Keep_Backdrop(BackdropID);
                            }

                            break;


                    }

                    // Recording these names lets the next change remove the right scenes.
                    // Resetting Next_GameMode stops the fade-out check at the top from firing
                    // again until a new mode is requested.
                    Previous_MenuID = MenuID;
                    Previous_BackdropID = BackdropID;
                    Previous_GameMode = Current_GameMode;
                    Next_GameMode = GameModes.NotSpecified;
                }

                // When the hold timer's elapsed time equals its 0.75 second limit, this starts the
                // fade-in and zeroes the timer, so it fires once per transition.
                if (Transition_Timer.Get_Time() == Transition_Timer.Get_Limit())
                {
                    BlackScreen_Timer.Play();
                    Transition_Status = TransitionStatus.FadingIn;
                    Transition_Timer.Set_Time(TimeSpan.FromSeconds(0));
                }
                #endregion


                // Both axes take the same value, so the aspect ratio is kept. The value lies
                // between .8 and 1 according to OverscanAmount, measured over a total of 1.
                GameScreen.Screen.Scl.X = Tool.TweenValues(.8f, 1, Options_Settings.OverscanAmount, 1);
                GameScreen.Screen.Scl.Y = Tool.TweenValues(.8f, 1, Options_Settings.OverscanAmount, 1);

                // The offsets run from -50 to 50 according to Positioning_X and Positioning_Y over
                // a total of 1, so X stays between 590 and 690 and Y between 310 and 410. They
                // replace the positions set in Load on every frame.
                GameScreen.Screen.Pos.X = 640 + Tool.TweenValues(-50, 50, Options_Settings.Positioning_X, 1);
                GameScreen.Screen.Pos.Y = 360 + Tool.TweenValues(-50, 50, Options_Settings.Positioning_Y, 1);

                // With Previous_MusicLevel at 0.5 and the option moved to 0.7, the volume is set
                // to 0.7 once; later frames skip this until the option changes again.
                if (Options_Settings.MusicLevel != Previous_MusicLevel)
                {
                    MediaPlayer.Volume = Options_Settings.MusicLevel;
                    Previous_MusicLevel = Options_Settings.MusicLevel;
                }

                // During a rated show with no general storage device, this queues the NoStorage
                // mode. The check against NoStorage stops it from queuing the mode again while
                // that menu is showing.
                if (InGameShow == true && Game_Show.Rated == GameShow.RatedState.Yes && Storage_Manager.General_Storage == null && Current_GameMode != GameModes.NoStorage)
                {
                    // Previous_GameMode was set to the mode just built, so this records the mode
                    // being shown; the usual fade-out then follows because Next_GameMode is now
                    // set.
                    Previous_Menu = Previous_GameMode;
                    Next_GameMode = GameModes.NoStorage;
                }
            }
        }




        /// <summary>
        /// Does nothing until Main is the current mode. From then on, each run adds BlackScreen to
        /// the scene and sets the background components of GameScreen and BlackScreen to 0. Once a
        /// fade-out starts from Main, it takes BlackScreen out of the scene and unregisters the
        /// StartUp event, so it is not called again.
        /// </summary>
        private void StartingUp()
        {
            if (Current_GameMode == GameModes.Main)
            {
                BlackScreen.Add_to_Scene(this);
                GameScreen.BG_Color.r = 0;
                GameScreen.BG_Color.g = 0;
                GameScreen.BG_Color.b = 0;
                
                BlackScreen.BG_Color.r = 0;
                BlackScreen.BG_Color.g = 0;
                BlackScreen.BG_Color.b = 0;

                if (Transition_Status == TransitionStatus.FadingOut)
                {
                    BlackScreen.Remove_From_Scene(this);
                    StartUp.Remove_From_Manager(Event_Manager);
                }
            }
        }

        /// <summary>
        /// Writes Opacity as a tween from the start value to the end value, using the elapsed and
        /// limit milliseconds of BlackScreen_Timer. The finished check runs before the new value is
        /// written, so the status flips on the run after opacity lands exactly on its end value.
        /// For a fade-in, at 250 of 250 ms opacity becomes 0; the next run sees 0, sets FadedIn and
        /// detaches the black screen. A fade-out leaves the screen attached and only sets FadedOut.
        /// </summary>
        private void FadeBlackScreen()
        {
            if (Transition_Status == TransitionStatus.FadingIn)
            {
                if (BlackScreen.Rendering.Opacity == 0)
                {
                    Transition_Status = TransitionStatus.FadedIn;

                    BlackScreen.Rendering.Remove_From_Camera(GameScreen);
                }

                BlackScreen.Rendering.Opacity = Tool.TweenValues(1, 0, Tool.GetMilliseconds(BlackScreen_Timer.Get_Time()), Tool.GetMilliseconds(BlackScreen_Timer.Get_Limit()));
            }

            if (Transition_Status == TransitionStatus.FadingOut)
            {
                if (BlackScreen.Rendering.Opacity == 1)
                {
                    Transition_Status = TransitionStatus.FadedOut;
                }

                BlackScreen.Rendering.Opacity = Tool.TweenValues(0, 1, Tool.GetMilliseconds(BlackScreen_Timer.Get_Time()), Tool.GetMilliseconds(BlackScreen_Timer.Get_Limit()));
            }
        }



        /// <summary>
        /// Finds the backdrop scene registered under BackdropID and reattaches its screen camera to
        /// GameScreen and this scene, after the rebuild's purge has unhooked it. If no scene has
        /// that name, nothing happens. If a scene of another type has that name, the cast throws.
        /// </summary>
        private void Keep_Backdrop(string backdrop)
        {
            Backdrop b = (Backdrop)Scene_Manager.Find_Scene(BackdropID);

            if (b != null)
            {
                b.Screen.Rendering.Add_to_Camera(GameScreen);
                b.Screen.Add_to_Scene(this);
            }
        }


        /// <summary>
        /// Copies only these six values from Default_Options_Settings, a fresh OptionsData. A
        /// changed MusicLevel reaches MediaPlayer.Volume on the next Update through the
        /// Previous_MusicLevel check.
        /// </summary>
        public void Reset_Settings_to_Default()
        {
            Options_Settings.VoiceLevel = Default_Options_Settings.VoiceLevel;
            Options_Settings.EffectLevel = Default_Options_Settings.EffectLevel;
            Options_Settings.MusicLevel = Default_Options_Settings.MusicLevel;
            Options_Settings.OverscanAmount = Default_Options_Settings.OverscanAmount;
            Options_Settings.Positioning_X = Default_Options_Settings.Positioning_X;
            Options_Settings.Positioning_Y = Default_Options_Settings.Positioning_Y;
        }


        /// <summary>
        /// With no profile signed in, asks whether to sign in. With a profile that lacks the
        /// purchase privilege, shows a single-button warning. Otherwise it opens the marketplace
        /// for the controller of the player in control. Message boxes are skipped while the Guide
        /// is already visible, so a second call during one box is ignored.
        /// </summary>
        public void Purchase_Game()
        {
            if (Player_in_Control.Profile != null)
            {
                if (Player_in_Control.Profile.Privileges.AllowPurchaseContent)
                {
                    Guide.ShowMarketplace(Player_in_Control.Controller.Index);
                }
                else
                {
                    if (!Guide.IsVisible)
                    {
                        Guide.BeginShowMessageBox(Player_in_Control.Controller.Index, "Must Have Privileges", "The currently signed in profile's privileges does not allow for making purchases. Please sign into another profile with these privileges to purchase the game.", new string[] { "ok" }, 0, MessageBoxIcon.Warning, Need_Privileges_To_Buy, null);
                    }
                }
            }
            else
            {
                if (!Guide.IsVisible)
                {
                    // Default button index 1 puts the focus on "No"; the answer arrives later in
                    // Need_Profile_To_Buy.
                    Guide.BeginShowMessageBox(Player_in_Control.Controller.Index, "Must Sign In", "To purchase this game you must be signed into a profile. Would you like to sign into a profile now?", new string[] { "Yes", "No" }, 1, MessageBoxIcon.Warning, Need_Profile_To_Buy, null);
                    
                }
            }
        }


        /// <summary>
        /// EndShowMessageBox returns the chosen button index, or null when the box is dismissed.
        /// Only 0, the "Yes" button, sets WantsProfile to true, so "No" and dismissal both give
        /// false.
        /// </summary>
        public void Need_Profile_To_Buy(IAsyncResult result)
        {
            int? choice = Guide.EndShowMessageBox(result);

            if (choice == 0)
            {
                Player_in_Control.WantsProfile = true;
            }
            else
            {
                Player_in_Control.WantsProfile = false;
            }
        }


        /// <summary>
        /// Completes the asynchronous message box call; the box has a single "ok" button, so there
        /// is no choice to read.
        /// </summary>
        public void Need_Privileges_To_Buy(IAsyncResult result)
        {
            Guide.EndShowMessageBox(result);
        }

        public void Temp_GameSetup()
        {
        }
        #endregion



    }
}
