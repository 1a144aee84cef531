/*
 * Loads every sound, voice, music track and texture the game lists, one asset per Run call, and
 * shows the progress as "Loading N%" in a gold font. Load builds four path arrays and their
 * combined length; the voice paths are generated from the host and participant script line counts.
 * Enter waits 1 s on Scene_Timer, pops the text in over 0.5 s, then sets Entered. Run walks
 * through sounds, voices, music and textures in that order, driven by Total_Loaded, and switches
 * to Splash mode once the percentage reaches 100. Exit runs the same timer steps again to pop the
 * text out, then fades to Splash.
 */
using System;
using System.Collections.Generic;
using ThePerfectMatch.Scenes;
using GameFrame;
using GameFrame.Nodes;
using GameFrame.Nodes.Elements;
using ThePerfectMatch.Objects;

namespace ThePerfectMatch.Menus
{
    class LoadMenu : Menu
    {
        /// <summary>
        /// Wraps the body of Loading_Text so that Enter can pop it in and Exit can pop it out.
        /// </summary>
        GuiAction Loading;

        /// <summary>
        /// Run rewrites this text after each asset it loads.
        /// </summary>
        Text Loading_Text;

        /// <summary>
        /// Four arrays of content paths, one per loader kind. Run consumes them end to end in the
        /// order sounds, voices, music, textures.
        /// </summary>
        string[] Sound_Assets;
        string[] Voice_Assets;
        string[] Music_Assets;
        string[] Texture_Assets;

        /// <summary>
        /// A working list for the generated voice paths; Load copies it into Voice_Assets once
        /// every path has been added.
        /// </summary>
        List<string> Voices = new List<string>();

        /// <summary>
        /// One cursor per array. Each one goes up by one when Run loads from its array, so it is
        /// always the index of the next path in that array.
        /// </summary>
        int Sound_Loaded;
        int Voice_Loaded;
        int Music_Loaded;
        int Texture_Loaded;
        /// <summary>
        /// The number of assets loaded across all four arrays. It is also the position in their
        /// combined order, and it decides which array Run reads next.
        /// </summary>
        int Total_Loaded;

        /// <summary>
        /// The sum of the four array lengths, set once at the end of Load; Percent is Total_Loaded
        /// taken out of this.
        /// </summary>
        int Total_Length;

        /// <summary>
        /// A whole-number percentage that feeds the on-screen text and the end-of-loading check.
        /// </summary>
        int Percent;

        /// <summary>
        /// Times the entry and exit sequences. Enter and Exit compare its time against exactly 1 s
        /// and 1.5 s.
        /// </summary>
        Timer Scene_Timer;

        public LoadMenu(SceneManager scene_manager, string name)
            : base(scene_manager, name)
        {
        }

        public override void Load()
        {
            base.Load();

            Loading_Text = new Text(Load_Texture2D("Game/Fonts/Fontset_Sharp_Gold"));
            Loading_Text.Set_CharacterChart('/', " ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz,.;:!?&$\"#@%*()'_-+=<>/\\|[]{}^`~0123456789", 1);
            Loading_Text.H_Padding = -5;
            // The text reads 0% until the first Run call replaces it.
            Loading_Text.Set_Text("Loading 0%");

            Loading = new GuiAction(Settings, this, Scene_Layer, Loading_Text.Body);
            Loading.PopIn_Timer.Set_Limit(TimeSpan.FromSeconds(0.5f));
            // Hold keeps each pop timer at 0.5 s once it gets there, so the pop does not loop.
            Loading.PopIn_Timer.OnLimitReach = LimitAction.Hold;
            Loading.PopOut_Timer.Set_Limit(TimeSpan.FromSeconds(0.5f));
            Loading.PopOut_Timer.OnLimitReach = LimitAction.Hold;

            // Ten effects. Run loads these first, through Load_Sound.
            Sound_Assets = new string[] {
                "Game/Audio/Effects/Boing",
                "Game/Audio/Effects/Bounce",
                "Game/Audio/Effects/Click_1",
                "Game/Audio/Effects/Click_2",
                "Game/Audio/Effects/Dud",
                "Game/Audio/Effects/Pop_1",
                "Game/Audio/Effects/Pop_2",
                "Game/Audio/Effects/Swish_1",
                "Game/Audio/Effects/Swish_2",
                "Game/Audio/Effects/Whoosh"
            };

            // Each host line adds two paths per line number, one female and one male. Numbers run
            // from 1 to LineCount[line]; a line with LineCount 3 adds six paths ending _1, _2 and
            // _3.
            for (int line = 0; line < HostScript.TotalLines; line++)
            {
                for (int lineNum = 1; lineNum < HostScript.LineCount[line] + 1; lineNum++)
                {
                    // Casting the index to HostScript.Line gives the enum's name, which forms both
                    // the folder and the file name.
                    Voices.Add("Game/Audio/Voices/FemaleHost/" + (HostScript.Line)line + "/" + (HostScript.Line)line + "_" + lineNum);
                    Voices.Add("Game/Audio/Voices/MaleHost/" + (HostScript.Line)line + "/" + (HostScript.Line)line + "_" + lineNum);
                }
            }

            // This loop runs only for playerVocalNum 1, so only voice set 1 of each participant
            // gender gets listed.
            for (int playerVocalNum = 1; playerVocalNum < 2; playerVocalNum++)
            {
                for (int line = 0; line < ParticipantScript.TotalLines; line++)
                {
                    for (int lineNum = 1; lineNum < ParticipantScript.LineCount[line] + 1; lineNum++)
                    {
                        // Participant paths add the gender folder and the set number ahead of the
                        // same line-name pattern the hosts use.
                        Voices.Add("Game/Audio/Voices/Participants/Female/" + playerVocalNum + "/" + (ParticipantScript.Line)line + "/" + (ParticipantScript.Line)line + "_" + lineNum);
                        Voices.Add("Game/Audio/Voices/Participants/Male/" + playerVocalNum + "/" + (ParticipantScript.Line)line + "/" + (ParticipantScript.Line)line + "_" + lineNum);
                    }
                }
            }

            // Run indexes this array, not the list.
            Voice_Assets = Voices.ToArray();

            // Seven tracks, loaded with Load_Song after all the voices.
            Music_Assets = new string[] {
                "Game/Audio/Music/Track1",
                "Game/Audio/Music/Track2",
                "Game/Audio/Music/Track3",
                "Game/Audio/Music/Track4",
                "Game/Audio/Music/Track5",
                "Game/Audio/Music/Track6",
                "Game/Audio/Music/Track7"
            };

            // Loaded last. The list includes the textures PinBackdrop and PingBackdrop use, such
            // as Gradient, Pin, Pin_Large and Ping, and also Fontset_Sharp_Gold, which
            // Loading_Text already uses above.
            Texture_Assets = new string[] {
                "Game/Fonts/FontSet_01",
                "Game/Fonts/Fontset_Sharp_Gold",
                "Game/Characters/Female_Host",
                "Game/Characters/Male_Host",
                "Game/Characters/Participants/Male/Body_1",
                "Game/Characters/Participants/Male/Body_2",
                "Game/Characters/Participants/Male/Body_3",
                "Game/Characters/Participants/Male/Body_Light",
                "Game/Characters/Participants/Male/Clothes_1",
                "Game/Characters/Participants/Male/Clothes_2",
                "Game/Characters/Participants/Male/Clothes_3",
                "Game/Characters/Participants/Male/Clothes_Light",
                "Game/Characters/Participants/Male/Eyes_1",
                "Game/Characters/Participants/Male/Eyes_2",
                "Game/Characters/Participants/Male/Eyes_3",
                "Game/Characters/Participants/Male/Eyes_4",
                "Game/Characters/Participants/Male/Eyes_5",
                "Game/Characters/Participants/Male/Face_1",
                "Game/Characters/Participants/Male/Face_2",
                "Game/Characters/Participants/Male/Face_3",
                "Game/Characters/Participants/Male/Hair_Back_1",
                "Game/Characters/Participants/Male/Hair_Back_2",
                "Game/Characters/Participants/Male/Hair_Back_3",
                "Game/Characters/Participants/Male/Hair_Back_4",
                "Game/Characters/Participants/Male/Hair_Front_1",
                "Game/Characters/Participants/Male/Hair_Front_1_Light",
                "Game/Characters/Participants/Male/Hair_Front_2",
                "Game/Characters/Participants/Male/Hair_Front_2_Light",
                "Game/Characters/Participants/Male/Hair_Front_3",
                "Game/Characters/Participants/Male/Hair_Front_3_Light",
                "Game/Characters/Participants/Male/Hair_Front_4",
                "Game/Characters/Participants/Male/Hair_Front_4_Light",
                "Game/Characters/Participants/Male/Hair_Front_5",
                "Game/Characters/Participants/Male/Hair_Front_5_Light",
                "Game/Characters/Participants/Male/Hair_Front_6",
                "Game/Characters/Participants/Male/Hair_Front_6_Light",
                "Game/Characters/Participants/Male/Hair_Front_7",
                "Game/Characters/Participants/Male/Hair_Front_7_Light",
                "Game/Characters/Participants/Male/Hair_Side_1",
                "Game/Characters/Participants/Male/Hair_Side_2",
                "Game/Characters/Participants/Male/Hair_Side_3",
                "Game/Characters/Participants/Male/Hair_Side_4",
                "Game/Characters/Participants/Male/Hair_Top_1",
                "Game/Characters/Participants/Male/Hair_Top_1_Light",
                "Game/Characters/Participants/Male/Hair_Top_2",
                "Game/Characters/Participants/Male/Hair_Top_2_Light",
                "Game/Characters/Participants/Male/Hair_Top_3",
                "Game/Characters/Participants/Male/Hair_Top_3_Light",
                "Game/Characters/Participants/Male/Hair_Top_4",
                "Game/Characters/Participants/Male/Hair_Top_4_Light",
                "Game/Characters/Participants/Male/Pants",
                "Game/Characters/Participants/Male/Pupils",
                "Game/Characters/Participants/Male/Pupils_Light",
                "Game/Characters/Participants/Female/Body_1",
                "Game/Characters/Participants/Female/Body_2",
                "Game/Characters/Participants/Female/Body_3",
                "Game/Characters/Participants/Female/Body_Light",
                "Game/Characters/Participants/Female/Clothes_1",
                "Game/Characters/Participants/Female/Clothes_2",
                "Game/Characters/Participants/Female/Clothes_3",
                "Game/Characters/Participants/Female/Clothes_Light",
                "Game/Characters/Participants/Female/Eyes_1",
                "Game/Characters/Participants/Female/Eyes_2",
                "Game/Characters/Participants/Female/Eyes_3",
                "Game/Characters/Participants/Female/Eyes_4",
                "Game/Characters/Participants/Female/Eyes_5",
                "Game/Characters/Participants/Female/Face_1",
                "Game/Characters/Participants/Female/Face_2",
                "Game/Characters/Participants/Female/Face_3",
                "Game/Characters/Participants/Female/Hair_Back_1",
                "Game/Characters/Participants/Female/Hair_Back_2",
                "Game/Characters/Participants/Female/Hair_Back_3",
                "Game/Characters/Participants/Female/Hair_Back_4",
                "Game/Characters/Participants/Female/Hair_Front_1",
                "Game/Characters/Participants/Female/Hair_Front_1_Light",
                "Game/Characters/Participants/Female/Hair_Front_2",
                "Game/Characters/Participants/Female/Hair_Front_2_Light",
                "Game/Characters/Participants/Female/Hair_Front_3",
                "Game/Characters/Participants/Female/Hair_Front_3_Light",
                "Game/Characters/Participants/Female/Hair_Front_4",
                "Game/Characters/Participants/Female/Hair_Front_4_Light",
                "Game/Characters/Participants/Female/Hair_Front_5",
                "Game/Characters/Participants/Female/Hair_Front_5_Light",
                "Game/Characters/Participants/Female/Hair_Front_6",
                "Game/Characters/Participants/Female/Hair_Front_6_Light",
                "Game/Characters/Participants/Female/Hair_Front_7",
                "Game/Characters/Participants/Female/Hair_Front_7_Light",
                "Game/Characters/Participants/Female/Hair_Side_1",
                "Game/Characters/Participants/Female/Hair_Side_2",
                "Game/Characters/Participants/Female/Hair_Side_3",
                "Game/Characters/Participants/Female/Hair_Side_4",
                "Game/Characters/Participants/Female/Hair_Top_1",
                "Game/Characters/Participants/Female/Hair_Top_1_Light",
                "Game/Characters/Participants/Female/Hair_Top_2",
                "Game/Characters/Participants/Female/Hair_Top_2_Light",
                "Game/Characters/Participants/Female/Hair_Top_3",
                "Game/Characters/Participants/Female/Hair_Top_3_Light",
                "Game/Characters/Participants/Female/Hair_Top_4",
                "Game/Characters/Participants/Female/Hair_Top_4_Light",
                "Game/Characters/Participants/Female/Pants",
                "Game/Characters/Participants/Female/Pupils",
                "Game/Characters/Participants/Female/Pupils_Light",
                "Game/Characters/Participants/Blush",
                "Game/Characters/Participants/Brow_1",
                "Game/Characters/Participants/Brow_10",
                "Game/Characters/Participants/Brow_2",
                "Game/Characters/Participants/Brow_3",
                "Game/Characters/Participants/Brow_4",
                "Game/Characters/Participants/Brow_5",
                "Game/Characters/Participants/Brow_6",
                "Game/Characters/Participants/Brow_7",
                "Game/Characters/Participants/Brow_8",
                "Game/Characters/Participants/Brow_9",
                "Game/Characters/Participants/Face_Light",
                "Game/Characters/Participants/Freckles",
                "Game/Characters/Participants/Mouth_1",
                "Game/Characters/Participants/Mouth_10",
                "Game/Characters/Participants/Mouth_2",
                "Game/Characters/Participants/Mouth_3",
                "Game/Characters/Participants/Mouth_4",
                "Game/Characters/Participants/Mouth_5",
                "Game/Characters/Participants/Mouth_6",
                "Game/Characters/Participants/Mouth_7",
                "Game/Characters/Participants/Mouth_8",
                "Game/Characters/Participants/Mouth_9",
                "Game/Characters/Participants/Nose_1",
                "Game/Characters/Participants/Nose_2",
                "Game/Characters/Participants/Nose_3",
                "Game/Characters/Participants/Whites",
                "Game/Menus/Backdrop/BigHeart",
                "Game/Menus/Backdrop/Glow",
                "Game/Menus/Backdrop/Gradient",
                "Game/Menus/Backdrop/Gradient_2",
                "Game/Menus/Backdrop/Gradient_3",
                "Game/Menus/Backdrop/Needle",
                "Game/Menus/Backdrop/Needle_Small",
                "Game/Menus/Backdrop/Pin",
                "Game/Menus/Backdrop/Pin_Large",
                "Game/Menus/Backdrop/Ping",
                "Game/Menus/Backdrop/Question",
                "Game/Menus/Backdrop/SmallHeart",
                "Game/Menus/Backdrop/Sparkle",
                "Game/Menus/Backdrop/Star",
                "Game/Menus/Logo/Logo_BG",
                "Game/Menus/Logo/Logo_Full",
                "Game/Menus/Logo/Logo_Match",
                "Game/Menus/Logo/Logo_Perfect",
                "Game/Menus/Logo/Logo_The",
                "Game/Menus/Logo/SmallLogo_BG",
                "Game/Menus/Logo/SmallLogo_Match",
                "Game/Menus/Logo/SmallLogo_Perfect",
                "Game/Menus/Logo/SmallLogo_The",
                "Game/Menus/Candidate/Desc_ChangeCandidate",
                "Game/Menus/Candidate/Desc_Is",
                "Game/Menus/Candidate/Desc_Questions",
                "Game/Menus/CandidateSelect/Help_CandidateSelect_Part1",
                "Game/Menus/CandidateSelect/Help_CandidateSelect_Part2_1",
                "Game/Menus/CandidateSelect/Help_CandidateSelect_Part2_2",
                "Game/Menus/Contestant/Desc_Appearance",
                "Game/Menus/Contestant/Desc_Interests",
                "Game/Menus/Contestant/Help_ChangeCriteria",
                "Game/Menus/GameSetup/Con_1",
                "Game/Menus/GameSetup/Con_2",
                "Game/Menus/GameSetup/Con_3",
                "Game/Menus/GameSetup/Con_4",
                "Game/Menus/GameSetup/Desc_AirTime",
                "Game/Menus/GameSetup/Desc_AirTime_Afternoon",
                "Game/Menus/GameSetup/Desc_AirTime_Evening",
                "Game/Menus/GameSetup/Desc_AirTime_Morning",
                "Game/Menus/GameSetup/Desc_Bought",
                "Game/Menus/GameSetup/Desc_Buy",
                "Game/Menus/GameSetup/Desc_Contestant",
                "Game/Menus/GameSetup/Desc_Contestant_Female",
                "Game/Menus/GameSetup/Desc_Contestant_Male",
                "Game/Menus/GameSetup/Desc_MatchLevel",
                "Game/Menus/GameSetup/Desc_MatchLevel_Deep",
                "Game/Menus/GameSetup/Desc_MatchLevel_Intermediate",
                "Game/Menus/GameSetup/Desc_MatchLevel_Shallow",
                "Game/Menus/GameSetup/Desc_NotAvailable",
                "Game/Menus/GameSetup/Desc_Rated",
                "Game/Menus/GameSetup/Desc_Rated_No",
                "Game/Menus/GameSetup/Desc_Rated_Yes",
                "Game/Menus/GameSetup/Desc_Trial",
                "Game/Menus/GameSetup/Help_GameSetup",
                "Game/Menus/GameSetup/Icon_AirTime",
                "Game/Menus/GameSetup/Icon_Buy",
                "Game/Menus/GameSetup/Icon_Contestant",
                "Game/Menus/GameSetup/Icon_MatchLevel",
                "Game/Menus/GameSetup/Icon_Rated",
                "Game/Menus/Main/Desc_Bought",
                "Game/Menus/Main/Desc_Buy",
                "Game/Menus/Main/Desc_Exit",
                "Game/Menus/Main/Desc_MatchUp",
                "Game/Menus/Main/Desc_Options",
                "Game/Menus/Main/Desc_Ratings",
                "Game/Menus/Main/Desc_Tutorial",
                "Game/Menus/Main/Help_Main",
                "Game/Menus/MakeMatch/Help_MakeMatch_A",
                "Game/Menus/MakeMatch/Help_MakeMatch_B",
                "Game/Menus/MakeMatch/Help_MakeMatch_LS",
                "Game/Menus/MakeMatch/Help_MakeMatch_X",
                "Game/Menus/MakeMatch/Help_MakeMatch_Y",
                "Game/Menus/Options/Desc_Credits",
                "Game/Menus/Options/Desc_Credits_Page1",
                "Game/Menus/Options/Desc_Credits_Page2",
                "Game/Menus/Options/Desc_Credits_Page3",
                "Game/Menus/Options/Desc_Credits_Page4",
                "Game/Menus/Options/Desc_Credits_Page5",
                "Game/Menus/Options/Desc_Credits_Page6",
                "Game/Menus/Options/Desc_Effects",
                "Game/Menus/Options/Desc_Music",
                "Game/Menus/Options/Desc_Overscan",
                "Game/Menus/Options/Desc_ScreenAdjust",
                "Game/Menus/Options/Desc_Voices",
                "Game/Menus/Options/Help_Options",
                "Game/Menus/Options/Icon_Credits",
                "Game/Menus/Options/Icon_Effects",
                "Game/Menus/Options/Icon_Music",
                "Game/Menus/Options/Icon_Overscan",
                "Game/Menus/Options/Icon_ScreenAdjust",
                "Game/Menus/Options/Icon_Voices",
                "Game/Menus/Options/Overscan_Gauge",
                "Game/Menus/Options/ScreenAdjust_Gauge",
                "Game/Menus/Pause/Desc_Bought",
                "Game/Menus/Pause/Desc_Buy",
                "Game/Menus/Pause/Desc_Options",
                "Game/Menus/Pause/Desc_Quit",
                "Game/Menus/Pause/Desc_Ratings",
                "Game/Menus/Pause/Desc_Tutorial",
                "Game/Menus/Pause/Help_Pause",
                "Game/Menus/Ratings/Desc_CashEarned",
                "Game/Menus/Ratings/Desc_MatchAverage",
                "Game/Menus/Ratings/Desc_MatchesMade",
                "Game/Menus/Ratings/Desc_Overall",
                "Game/Menus/Ratings/Desc_PerfectMatches",
                "Game/Menus/Ratings/Help_Ratings_1",
                "Game/Menus/Ratings/Help_Ratings_2",
                "Game/Menus/Ratings/Ratings_List",
                "Game/Menus/Tutorial/Desc_Appearance",
                "Game/Menus/Tutorial/Desc_Interests",
                "Game/Menus/Tutorial/Desc_Interviews_P1",
                "Game/Menus/Tutorial/Desc_Interviews_P2",
                "Game/Menus/Tutorial/Desc_MatchMaking",
                "Game/Menus/Tutorial/Desc_MatchPot",
                "Game/Menus/Tutorial/Desc_Overview",
                "Game/Menus/Tutorial/Desc_Personality",
                "Game/Menus/Tutorial/Desc_ShowsOver",
                "Game/Menus/Tutorial/Desc_Tips",
                "Game/Menus/Tutorial/Help_Tutorial",
                "Game/Menus/Answer_No",
                "Game/Menus/Answer_Unknown",
                "Game/Menus/Answer_Yes",
                "Game/Menus/Candidate_Border",
                "Game/Menus/Desc_Buy",
                "Game/Menus/Desc_NoStorage",
                "Game/Menus/Gold_Star",
                "Game/Menus/Help_Buy",
                "Game/Menus/Help_ContestantCandidate",
                "Game/Menus/Help_RoundEnd",
                "Game/Menus/Help_Skip",
                "Game/Menus/MatchPot_MeterBorder",
                "Game/Menus/Picture_BG",
                "Game/Menus/Picture_Border",
                "Game/Menus/Press_Start"
            };

            // This is computed after every array is final. Run's branch bounds come from the same
            // lengths, so a new path only has to go into the right array.
            Total_Length = Sound_Assets.Length + Voice_Assets.Length + Music_Assets.Length + Texture_Assets.Length;

            // Scene_Timer is not started here; Enter starts it on its first call.
            Scene_Timer = new Timer(Time_Manager);
            Scene_Timer.Set_Limit(TimeSpan.FromSeconds(1));
            // Hold stops the timer at its limit, and the exact equality checks in Enter and Exit
            // depend on that.
            Scene_Timer.OnLimitReach = LimitAction.Hold;
        }

        /// <summary>
        /// Only forwards to the base class; loading happens in Run instead.
        /// </summary>
        public override void Update()
        {
            base.Update();
        }

        /// <summary>
        /// Each call moves the entry sequence on one step; Init marks the first call.
        /// </summary>
        public override void Enter()
        {
            if (Init)
            {
                // Activating the layer on the first call makes the text part of the scene before
                // it pops in.
                Scene_Layer.IsActive = true;
                Scene_Timer.Play();

                Init = false;
            }

            // After a 1 s wait the pop-in starts. The limit moves to 1.5 s, so the timer runs for
            // another 0.5 s, which matches the pop-in's length.
            if (Scene_Timer.Get_Time() == TimeSpan.FromSeconds(1))
            {
                Loading.PopIn_Timer.Play();
                Scene_Timer.Set_Limit(TimeSpan.FromSeconds(1.5f));
                // The timer carries on from 1 s toward 1.5 s. Once it passes 1 s, this block stops
                // matching and so runs only once.
                Scene_Timer.Resume();
            }

            // Called on every entry step, including before the pop-in timer has started.
            Loading.Pop_In();

            if (Scene_Timer.Get_Time() == TimeSpan.FromSeconds(1.5f))
            {
                // Entered becomes true only while the timer holds at 1.5 s, which is 0.5 s after
                // the pop-in began.
                Entered = true;
            }

            base.Enter();
        }

        /// <summary>
        /// Loads exactly one asset per call, so loading spreads across many calls and the
        /// percentage is refreshed between them.
        /// </summary>
        public override void Run()
        {
            if (Init)
            {
                Init = false;
            }

            // The nested bounds walk the arrays end to end. With 10 sounds, Total_Loaded 0 to 9
            // loads sounds, then voices run up to 10 plus the voice count, then music follows, and
            // every index beyond that loads a texture.
            if (Total_Loaded < Sound_Assets.Length + Voice_Assets.Length + Music_Assets.Length)
            {
                if (Total_Loaded < Sound_Assets.Length + Voice_Assets.Length)
                {
                    if (Total_Loaded < Sound_Assets.Length)
                    {
                        // While Total_Loaded is under the sound count, it equals Sound_Loaded.
                        Load_Sound(Sound_Assets[Sound_Loaded]);
                        Sound_Loaded++;
                    }
                    else
                    {
                        // Voices go through the same Load_Sound as the effects.
                        Load_Sound(Voice_Assets[Voice_Loaded]);
                        Voice_Loaded++;
                    }
                }
                else
                {
                    // Music uses Load_Song, unlike the other audio.
                    Load_Song(Music_Assets[Music_Loaded]);
                    Music_Loaded++;
                }
            }
            else
            {
                Load_Texture2D(Texture_Assets[Texture_Loaded]);
                Texture_Loaded++;
            }

            // Counted after the load, so Percent reflects the asset just finished.
            Total_Loaded++;
            // Total_Loaded is taken out of Total_Length, and the int cast truncates, so Percent
            // reaches 100 only on the final asset. For example, with 400 assets, 398 loaded gives
            // 99.5, which shows as 99.
            Percent = (int)Tool.TweenValues(0f, 100f, Total_Loaded, Total_Length);
            Loading_Text.Set_Text("Loading " + Percent + "%");

            if (Percent == 100)
            {
                // Loading ends by switching to Splash mode as soon as the last asset is loaded.
                Switch_to_GameMode(GameScene.GameModes.Splash);
            }

            base.Run();
        }

        /// <summary>
        /// Runs the same timing as Enter, but to pop the text out: wait 1 s, pop out over 0.5 s,
        /// then fade to Splash.
        /// </summary>
        public override void Exit()
        {
            if (Init)
            {
                // The limit is set back to 1 s because Enter left it at 1.5 s.
                Scene_Timer.Set_Limit(TimeSpan.FromSeconds(1));
                Scene_Timer.Play();

                Init = false;
            }

            if (Scene_Timer.Get_Time() == TimeSpan.FromSeconds(1f))
            {
                // As in Enter, the pop-out timer starts only after the 1 s wait, and the extra 0.5
                // s matches its length.
                Loading.PopOut_Timer.Play();
                Scene_Timer.Set_Limit(TimeSpan.FromSeconds(1.5));
                Scene_Timer.Resume();
            }

            Loading.Pop_Out();

            if (Scene_Timer.Get_Time() == TimeSpan.FromSeconds(1.5))
            {
                // Once the 0.5 s pop-out has finished, the scene fades to Splash mode.
                Fade_to_GameMode(GameScene.GameModes.Splash);
            }

            base.Exit();
        }

        /// <summary>
        /// Left empty, so input is ignored while loading.
        /// </summary>
        public override void Controller_Input()
        {
        }
    }
}
