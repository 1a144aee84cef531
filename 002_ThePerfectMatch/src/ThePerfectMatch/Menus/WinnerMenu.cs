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
    /// <summary>
    /// Winner screen: pops in the header and winner names, then switches to the outro or the
    /// premature end screen.
    /// </summary>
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
        /// WaitTime lengthens the info hold, for example 1.5 gives a 6.5 s entry instead of 5 s.
        /// </summary>
        bool MultipleWinners;
        float WaitTime;
        #endregion

        public WinnerMenu(SceneManager scene_manager, string name)
            : base(scene_manager, name)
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

            // This must use the same 5.0 + WaitTime value as the limit above, or the exact match
            // never happens and Entered is never set.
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
                // This is Switch_to_GameMode, not Fade_to_GameMode as on the other screens.
                Switch_to_GameMode(GameScene.GameModes.Outro);

                Init = false;
            }

            base.Run();
        }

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
                // Matchmakers still active here mean the show ended early, so the premature end
                // screen comes before the outro.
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
