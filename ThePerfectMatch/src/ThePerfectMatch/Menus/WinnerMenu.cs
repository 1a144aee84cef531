/*
 * Announces the winning match maker or makers. Load asks the game show to decide the winners,
 * sizes the header and a stacked list of names to their count, and stretches the entry time to
 * match. Enter pops the header and the names in on a held Scene_Timer. Run requests the exit at
 * once. Exit pops both out, then fades to the premature-end mode if any match makers are still
 * active, and otherwise to the outro.
 */
using System;
using GameFrame;
using GameFrame.Nodes;
using GameFrame.Nodes.Elements;
using GameFrame.Nodes.Devices;

using Microsoft.Xna.Framework;

using ThePerfectMatch.Objects;
using ThePerfectMatch.Scenes;

using Colors = GameFrame.Tool.KnownColors;

namespace ThePerfectMatch.Menus
{
    internal class WinnerMenu : Menu
    {
        #region Fields
        GuiAction Header;
        Text Header_Text;

        GuiAction Info;
        Text[] Name_Text;

        Frame Info_Frame = new Frame();
        Frame Name_Frame = new Frame();

        Timer Scene_Timer;

        /// <summary>
        /// WaitTime is the extra entry time: 0.5 s for each winner beyond the first.
        /// </summary>
        bool MultipleWinners;
        float WaitTime;
        #endregion

        public WinnerMenu(SceneManager scene_manager, string name)
            : base(scene_manager, name)
        {
        }

        /// <summary>
        /// The winners are decided as the screen is made: the best result wins and ties share, one
        /// name a line under a gold star. Each winner after the first holds the info 0.5 s longer.
        /// </summary>
        public override void Load()
        {
            base.Load();

            MainGameScene.Game_Show.Determine_Winners();
            MultipleWinners = MainGameScene.Game_Show.Winners.Count > 1;
            // Three winners give 1.0 s, so entry ends at 6.0 s instead of 5.0 s. An empty list
            // would give -0.5 s and end entry at 4.5 s.
            WaitTime = 0.5f * (MainGameScene.Game_Show.Winners.Count - 1);

            Header_Text = Create_Text(MultipleWinners ? "The Winners Are" : "The Winner Is");
            // The offsets centre the header at 9.5 units per character: 15 characters give 142.5
            // for the plural and 13 give 123.5 for the singular.
            Header_Text.Body.Pos = new Vector3(MultipleWinners ? -142.5f : -123.5f, -16, 0);
            Header = new GuiAction(Settings, this, Scene_Layer, Header_Text.Body);
            Header.General_Frame.Pos = new Vector3(640, 160, 0);

            Image star = new Image(Load_Texture2D("Game/Menus/Gold_Star"));
            star.Pos_Cntr = new Vector3(.5f, .5f, 0);
            // The star sits 90 units above the first name.
            star.Pos.Y = -90;
            Info_Frame.Add_Image(star);

            Name_Text = new Text[MainGameScene.Game_Show.Winners.Count];
            for (int num = 0; num < Name_Text.Length; num++)
            {
                string name = MainGameScene.Game_Show.Winners[num];
                Name_Text[num] = Create_Text(name);
                // Each name is centred on its own and placed 50 units below the one before it, so
                // the third name sits at 100.
                Name_Text[num].Body.Pos = new Vector3(-9.5f * name.Length, 50 * num, 0);
                Name_Frame.Add_Frame(Name_Text[num].Body);
            }
            Info_Frame.Add_Frame(Name_Frame);
            Info = new GuiAction(Settings, this, Scene_Layer, Info_Frame);
            Info.General_Frame.Pos = new Vector3(640, 380, 0);

            foreach (GuiAction panel in new GuiAction[] { Header, Info })
            {
                panel.PopIn_Timer.Set_Limit(TimeSpan.FromSeconds(0.5));
                panel.PopOut_Timer.Set_Limit(TimeSpan.FromSeconds(0.5));
            }

            Scene_Timer = new Timer(Time_Manager);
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

            if (Scene_Timer.Get_Time() == TimeSpan.FromSeconds(1.75))
            {
                Header.PopIn_Timer.Play();

                Scene_Timer.Set_Limit(TimeSpan.FromSeconds(3.0));
                Scene_Timer.Resume();
            }

            if (Scene_Timer.Get_Time() == TimeSpan.FromSeconds(3.0))
            {
                Info.PopIn_Timer.Play();

                Scene_Timer.Set_Limit(TimeSpan.FromSeconds(5.0f + WaitTime));
                Scene_Timer.Resume();
            }

            Header.Pop_In();
            Info.Pop_In();

            if (Scene_Timer.Get_Time() == TimeSpan.FromSeconds(5.0f + WaitTime))
            {
                Entered = true;
            }

            base.Enter();
        }

        public override void Run()
        {
            if (Init)
            {
                Switch_to_GameMode(GameScene.GameModes.Outro);

                Init = false;
            }

            base.Run();
        }

        public override void Exit()
        {
            if (Init)
            {
                // Play restarts the clock for Exit. The names go out at once, the header at 0.25
                // s, and the next mode is chosen at 0.75 s.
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
                if (MainGameScene.Game_Show.Active_MatchMakers.Count > 0)
                {
                    // premature end occurred before all contestants dated
                    Fade_to_GameMode(GameScene.GameModes.PrematureEnd);
                }
                else
                {
                    Fade_to_GameMode(GameScene.GameModes.Outro);
                }
            }

            base.Exit();
        }

        public override void Controller_Input()
        {
        }
    }
}
