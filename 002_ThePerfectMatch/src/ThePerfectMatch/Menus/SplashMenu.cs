using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using GameFrame;
using GameFrame.Nodes;
using GameFrame.Nodes.Elements;
using ThePerfectMatch.Scenes;
using ThePerfectMatch.Objects;


namespace ThePerfectMatch.Menus
{
    /// <summary>
    /// Title screen: waits for Start, binds that controller to player 1, then loads the settings or
    /// runs overscan setup first.
    /// </summary>
    class SplashMenu : Menu
    {
        Frame Logo_Frame;
        GuiAction Logo;
        GuiAction Logo_BG;
        GuiAction Logo_The;
        GuiAction Logo_Perfect;
        GuiAction Logo_Match;

        GuiAction PressStart;
        Text PressStart_Text;

        Event Logo_Event = new Event();

        Timer Scene_Timer;

        public SplashMenu(SceneManager scene_manager, string name)
            : base(scene_manager, name)
        {
        }

        public override void Update()
        {
            base.Update();
        }

        public override void Exit()
        {
            if (Init)
            {
                PressStart.MoveY_Timer.Play();

                Scene_Timer.Set_Limit(new TimeSpan(0, 0, 0, 0, 500));
                Scene_Timer.Play();

                Init = false;
            }

            // At 0.5s the logo starts its move and the limit rises to 1.75s, when the exit
            // completes.
            if (Scene_Timer.Get_Time() == new TimeSpan(0, 0, 0, 0, 500))
            {
                Logo.MoveY_Timer.Play();

                Scene_Timer.Set_Limit(new TimeSpan(0, 0, 0, 1, 750));
                Scene_Timer.Resume();
            }

            Logo_BG.Bounce();          
            Logo_The.Bounce();
            Logo_Perfect.Bounce();
            Logo_Match.Bounce();
            PressStart.Move_Y();
            Logo.Move_Y();

            if (Scene_Timer.Get_Time() == new TimeSpan(0, 0, 0, 1, 750))
            {
                Exited = true;
            }

            base.Exit();
        }

        public override void Controller_Input()
        {
            // Only the first Start press while no player controls the game counts; later presses
            // are ignored.
            if (MainGameScene.Player_in_Control == null && Controller_Manager.Pressed_Start() != null)
            {
                Player_Manager.Add_Player(Controller_Manager.Pressed_Start());
                MainGameScene.Player_in_Control = Player_Manager.Player_1;
                PressStart.Bounce_Timer.Play();
                Sound_Pop1.Play(Settings.EffectLevel);
            }

            // Loading waits for the Start bounce to finish, so the press animation plays before
            // the mode changes.
            if (PressStart.Bounced)
            {
                Storage_Manager.Set_Container("Saved Data");

                // With no saved settings, the game goes to overscan setup instead of loading.
                if (Storage_Manager.File_Exists("Settings") == false)
                {
                    Switch_to_GameMode(GameScene.GameModes.OverscanSetup);
                }
                else
                {
                    // Loads the settings using the runtime type of the current Options_Settings.
                    MainGameScene.Options_Settings = (OptionsData)Storage_Manager.Load(MainGameScene.Options_Settings.GetType(), "Settings");
                   
                    Switch_to_GameMode(GameScene.GameModes.Main);
                }
                
            }
        }
    }
}
