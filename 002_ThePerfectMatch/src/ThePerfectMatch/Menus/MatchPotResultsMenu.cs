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
    /// Screen after a match's pot result; on exit it decides which screen comes next from the game
    /// show's matchmaker state.
    /// </summary>
    internal class MatchPotResultsMenu : Menu
    {
        #region Fields
        GuiAction MatchPotResults;
        Text MatchPotResults_Text;

        GuiAction MatchMakerName;
        Text MatchMakerName_Text;

        Frame Info_Frame = new Frame();

        GuiAction Info;

        Frame GainedLost_Frame = new Frame();
        GuiAction Gained;
        Text Gained_Text;
        GuiAction Lost;
        Text Lost_Text;

        Frame Meter_Frame = new Frame();
        GuiAction Meter;
        Text Percent_Text;
        Text OfMatchPot_Text;

        Camera MatchMeterLoss = new Camera();
        Camera MatchMeterGain = new Camera();
        Image MatchMeterBorder;

        float CurrentMeter_Result;
        int Meter_Gain;
        int Meter_Loss;

        int Previous_Amount_Met;

        Frame Misc_Frame = new Frame();
        GuiAction Misc;
        Text Misc_Text;

        Timer Scene_Timer;
        Timer Meter_Timer;
        #endregion

        public MatchPotResultsMenu(SceneManager scene_manager, string name)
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

            // Steps fire when the timer sits exactly on its limit: title at 1.75 s, matchmaker
            // name at 2 s, entry finished at 2.5 s.
            if (Scene_Timer.Get_Time() == TimeSpan.FromSeconds(1.75))
            {
                MatchPotResults.PopIn_Timer.Play();

                Scene_Timer.Set_Limit(TimeSpan.FromSeconds(2.0));
                Scene_Timer.Resume();
            }

            if (Scene_Timer.Get_Time() == TimeSpan.FromSeconds(2.0))
            {
                MatchMakerName.PopIn_Timer.Play();

                Scene_Timer.Set_Limit(TimeSpan.FromSeconds(2.5));
                Scene_Timer.Resume();
            }

            MatchPotResults.Pop_In();
            MatchMakerName.Pop_In();

            if (Scene_Timer.Get_Time() == TimeSpan.FromSeconds(2.5))
            {
                Entered = true;
            }

            base.Enter();
        }

        public override void Exit()
        {
            if (Init)
            {
                MatchPotResults.PopOut_Timer.Play();

                Scene_Timer.Set_Limit(TimeSpan.FromSeconds(0.25));
                Scene_Timer.Play();

                Init = false;
            }

            if (Scene_Timer.Get_Time() == TimeSpan.FromSeconds(0.25))
            {
                MatchMakerName.PopOut_Timer.Play();

                Scene_Timer.Set_Limit(TimeSpan.FromSeconds(0.75));
                Scene_Timer.Resume();
            }

            MatchPotResults.Pop_Out();
            MatchMakerName.Pop_Out();

            if (Scene_Timer.Get_Time() == TimeSpan.FromSeconds(0.75))
            {
                // premature end of match pot, but not all fo the match makers yet decided
                // GO straight to winner bit
                if (MainGameScene.Game_Show.PerfectMatchFound && 
                    MainGameScene.Game_Show.Decided_MatchMakers.Count == 0)
                {
                    MainGameScene.Game_Show.Invoke_Premature_End();
                }

                if (MainGameScene.Game_Show.Active_MatchMakers.Count > 0)
                {
                    int count = 0;

                    // Finds the first active matchmaker who has made a match and shows that match;
                    // if none has, the last one visited sends the game to a new round.
                    foreach (MatchMaker M in MainGameScene.Game_Show.Active_MatchMakers)
                    {
                        count++;

                        if (M.MatchMade)
                        {
                            // Stored before fading so the next screen knows whose match to show.
                            MainGameScene.Game_Show.Current_MatchMaker = M; // For the MatchMakerResults screen

                            // On a premature end the remaining matches are skipped and the winner
                            // screen comes next.
                            if (MainGameScene.Game_Show.PrematureEnd)
                            {
                                Fade_to_GameMode(GameScene.GameModes.Winner);
                            }
                            else
                            {
                                Fade_to_GameMode(GameScene.GameModes.MatchResults);
                            }

                            break;
                        }
                        else if (count == MainGameScene.Game_Show.Active_MatchMakers.Count)
                        {
                            Fade_to_GameMode(GameScene.GameModes.RoundStart);
                        }
                    }
                }
                else
                {
                    // if Active == 0 && Total > 1 then game has reached conclusion
                    // and must go to winners

                    if (MainGameScene.Game_Show.Total_MatchMakers.Count > 1 && 
                        !MainGameScene.Game_Show.PrematureEnd)
                    {
                        Fade_to_GameMode(GameScene.GameModes.Winner);
                    }
                    // if only one MatchMaker played the game, skip to Outro
                    else
                    {
                        Fade_to_GameMode(GameScene.GameModes.Outro);
                    }
                }

                // The limit goes to 2 s and the timer resumes, so this 0.75 s branch does not run
                // again on later frames.
                Scene_Timer.Set_Limit(TimeSpan.FromSeconds(2.0));
                Scene_Timer.Resume();
            }

            base.Exit();
        }

        public override void Controller_Input()
        {
        }
    }
}
