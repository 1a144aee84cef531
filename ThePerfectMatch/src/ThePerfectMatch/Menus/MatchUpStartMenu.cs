/*
 * Introduces the match maker who is about to make a match, showing a "Match Up" header and their
 * name. Enter pops the header in at 1.75 s and the name at 3.0 s on a held Scene_Timer, completing
 * at 5.0 s. Run asks at once for a fade to the make-match mode. Exit pops the name and then the
 * header out, and marks the screen exited at 0.75 s.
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
    internal class MatchUpStartMenu : Menu
    {
        #region Fields
        GuiAction Header;
        Text Header_Text;

        GuiAction Info;
        Text Name_Text;

        Frame Info_Frame = new Frame();

        Timer Scene_Timer;
        #endregion

        public MatchUpStartMenu(SceneManager scene_manager, string name)
            : base(scene_manager, name)
        {
        }

        /// <summary>
        /// The header and the name of the match maker about to make a match pop in at the middle.
        /// </summary>
        public override void Load()
        {
            base.Load();

            string name = MainGameScene.Game_Show.Current_MatchMaker.Name;

            Header_Text = Create_Text("Match Up");
            // "Match Up" has 8 characters, and 8 at 9.5 units each gives -76, centring it.
            Header_Text.Body.Pos = new Vector3(-76, -16, 0);
            Header = new GuiAction(Settings, this, Scene_Layer, Header_Text.Body);
            Header.General_Frame.Pos = new Vector3(640, 260, 0);

            Name_Text = Create_Text(name);
            Name_Text.Body.Pos = new Vector3(-9.5f * name.Length, -16, 0);
            Info_Frame.Add_Frame(Name_Text.Body);
            Info = new GuiAction(Settings, this, Scene_Layer, Info_Frame);
            Info.General_Frame.Pos = new Vector3(640, 360, 0);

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

                Scene_Timer.Set_Limit(TimeSpan.FromSeconds(5.0));
                Scene_Timer.Resume();
            }
            
            Header.Pop_In();
            Info.Pop_In();

            if (Scene_Timer.Get_Time() == TimeSpan.FromSeconds(5.0))
            {
                Entered = true;
            }

            base.Enter();
        }

        public override void Run()
        {
            if (Init)
            {
                // Run's only job is to request the fade on its first frame, so the screen moves on
                // as soon as entry has completed.
                Fade_to_GameMode(GameScene.GameModes.MakeMatch);

                Init = false;
            }

            base.Run();
        }

        public override void Exit()
        {
            // Play restarts the clock for Exit. The name goes out at 0 s and the header at 0.25 s;
            // the header's 0.5 s pop-out ends at 0.75 s, when Exited is set.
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
                Exited = true;
            }

            base.Exit();
        }

        /// <summary>
        /// Overridden empty and without a base call, so this screen handles no controller input.
        /// </summary>
        public override void Controller_Input()
        {
        }
    }
}
