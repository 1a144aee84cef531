/*
 * Shows the share of the match pot that the current match maker won, then picks the game's next
 * mode. Load builds every panel before any is shown. Enter, Run and Exit each do their first-frame
 * setup under Init and then step through stages on one shared Scene_Timer; each stage starts some
 * animations and moves the limit on. Run also drives a second timer, Meter_Timer, which tweens the
 * green bar's width and the percent text. Exit reads the game show's active, decided and total
 * match makers and its premature-end flags, then fades to the next match maker's results, a new
 * round, the winners or the outro.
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

        /// <summary>
        /// Meter fill for the current frame, tweened from 0 up to the match maker's MatchResult;
        /// Run also writes it to the green bar's X scale.
        /// </summary>
        float CurrentMeter_Result;
        /// <summary>
        /// Meter_Gain plus Meter_Loss always equals the pot as Get_MatchPot() returned it in Load.
        /// </summary>
        int Meter_Gain;
        int Meter_Loss;

        /// <summary>
        /// Whole percent last written to Percent_Text. It starts at 0, matching the "0%" text, so a
        /// click sounds only when the integer percent changes.
        /// </summary>
        int Previous_Amount_Met;

        Frame Misc_Frame = new Frame();
        GuiAction Misc;
        Text Misc_Text;

        /// <summary>
        /// Scene_Timer sequences the stages of every phase; Meter_Timer only times the 2 s meter
        /// fill in Run.
        /// </summary>
        Timer Scene_Timer;
        Timer Meter_Timer;
        #endregion

        public MatchPotResultsMenu(SceneManager scene_manager, string name)
            : base(scene_manager, name)
        {
        }

        /// <summary>
        /// The match maker's result is shown now, so they leave the active and decided lists here
        /// and Exit picks among the others. The info panel holds the meter (the share of the pot
        /// won over the share lost, two flat-coloured cameras over the border), the amounts won
        /// and lost, and the winnings, won minus lost.
        /// </summary>
        public override void Load()
        {
            base.Load();

            // Taking this match maker off the lists here changes what Exit sees: if it was the
            // last active one, the empty Active list sends Exit to Winner or Outro.
            GameShow game_show = MainGameScene.Game_Show;
            MatchMaker match_maker = game_show.Current_MatchMaker;
            game_show.Active_MatchMakers.Remove(match_maker);
            game_show.Decided_MatchMakers.Remove(match_maker);

            MatchPotResults_Text = Create_Text("Match Pot Results");
            // The text is shifted left by half its width: "Match Pot Results" has 17 characters,
            // and 17 at 9.5 units each gives -161.5.
            MatchPotResults_Text.Body.Pos = new Vector3(-161.5f, -16, 0);
            MatchPotResults = new GuiAction(Settings, this, Scene_Layer, MatchPotResults_Text.Body);
            MatchPotResults.General_Frame.Pos = new Vector3(640, 80, 0);

            MatchMakerName_Text = Create_Text(match_maker.Name);
            // Shifting 9.5 units per character centres the name the same way; a 10-letter name
            // starts at -95.
            MatchMakerName_Text.Body.Pos = new Vector3(-9.5f * match_maker.Name.Length, -16, 0);
            MatchMakerName = new GuiAction(Settings, this, Scene_Layer, MatchMakerName_Text.Body);
            MatchMakerName.General_Frame.Pos = new Vector3(640, 140, 0);

            // The gain is the result's share of the pot, the loss the rest.
            Meter_Gain = Tool.OfPercent_Int(match_maker.MatchResult, game_show.Get_MatchPot());
            Meter_Loss = game_show.Get_MatchPot() - Meter_Gain;

            MatchMeterBorder = new Image(Load_Texture2D("Game/Menus/MatchPot_MeterBorder"));
            MatchMeterBorder.Pos_Cntr = new Vector3(.5f, .5f, 0);
            Meter_Frame.Add_Image(MatchMeterBorder);
            // Both bars share one setup: 600 by 40 on screen with the left edge at -300, so they
            // span -300 to 300. Position and scale are both pinned at the middle of the left edge,
            // so scaling X grows a bar rightwards from that edge.
            foreach (Camera bar in new Camera[] { MatchMeterLoss, MatchMeterGain })
            {
                bar.Screen.Width = 600;
                bar.Screen.Height = 40;
                bar.View.Width = 10;
                bar.View.Height = 10;
                bar.Screen.Pos = new Vector3(-300, 0, 1);
                bar.Screen.Pos_Cntr = new Vector3(0, .5f, 0);
                bar.Screen.Scl_Cntr = new Vector3(0, .5f, 0);
                bar.Add_to_Scene(this);
                Meter_Frame.Add_Image(bar.Rendering);
            }
            // The red loss bar sits at depth 1 behind the green gain bar at depth 2. Green starts
            // at X scale 0, so only red shows until Run widens it; a result of 0.55 ends with
            // green over 330 of the 600 units.
            MatchMeterLoss.BG_Color = new COLOR(.8f, .1f, .1f);
            MatchMeterGain.BG_Color = new COLOR(.1f, .8f, .2f);
            MatchMeterGain.Screen.Pos.Z = 2;
            MatchMeterGain.Screen.Scl.X = 0;

            Percent_Text = Create_Text("0%");
            // The offset of 28.5 is half of three characters at 9.5, centring a figure such as
            // "55%". Depth 3 keeps the text in front of both bars.
            Percent_Text.Body.Pos = new Vector3(-28.5f, -70, 3);
            string of_pot = "of the $" + game_show.Get_MatchPot() + " Match Pot";
            OfMatchPot_Text = Create_Text(of_pot);
            OfMatchPot_Text.Body.Pos = new Vector3(-9.5f * of_pot.Length, 30, 3);
            Meter_Frame.Add_Frame(Percent_Text.Body);
            Meter_Frame.Add_Frame(OfMatchPot_Text.Body);
            Meter = new GuiAction(Settings, this, Meter_Frame);
            Meter.General_Frame.Pos = new Vector3(0, -60, 0);
            Meter.Bounce_Timer.Set_Limit(TimeSpan.FromSeconds(0.5));

            Gained_Text = Create_Text("Won $" + Meter_Gain);
            Gained_Text.Body.Pos = new Vector3(-9.5f * ("Won $" + Meter_Gain).Length, -16, 0);
            Gained = new GuiAction(Settings, this, Gained_Text.Body);
            Gained.General_Frame.Pos = new Vector3(-300, 0, 0);
            Lost_Text = Create_Text("Lost $" + Meter_Loss);
            Lost_Text.Body.Pos = new Vector3(-9.5f * ("Lost $" + Meter_Loss).Length, -16, 0);
            Lost = new GuiAction(Settings, this, Lost_Text.Body);
            Lost.General_Frame.Pos = new Vector3(300, 0, 0);
            GainedLost_Frame.Add_Frame(Gained.General_Frame);
            GainedLost_Frame.Add_Frame(Lost.General_Frame);
            GainedLost_Frame.Pos = new Vector3(0, 80, 0);

            // A negative amount keeps its sign ahead of the dollar sign: -40 reads "Winnings
            // -$40".
            string winnings = "Winnings " + (match_maker.Winnings < 0 ? "-$" : "$") + Math.Abs(match_maker.Winnings);
            Misc_Text = Create_Text(winnings);
            Misc_Text.Body.Pos = new Vector3(-9.5f * winnings.Length, -16, 0);
            Misc_Frame.Add_Frame(Misc_Text.Body);
            Misc = new GuiAction(Settings, this, Misc_Frame);
            Misc.General_Frame.Pos = new Vector3(0, 180, 0);

            Info_Frame.Add_Frame(Meter.General_Frame);
            Info_Frame.Add_Frame(GainedLost_Frame);
            Info_Frame.Add_Frame(Misc.General_Frame);
            // Enter leaves the panel alone, so it is hidden until Run pops it in.
            Info_Frame.IsActive = false;
            Info = new GuiAction(Settings, this, Scene_Layer, Info_Frame);
            Info.General_Frame.Pos = new Vector3(640, 380, 0);

            // Meter is left out of this list because it only ever bounces and never pops.
            foreach (GuiAction panel in new GuiAction[] { MatchPotResults, MatchMakerName, Info, Gained, Lost, Misc })
            {
                panel.PopIn_Timer.Set_Limit(TimeSpan.FromSeconds(0.5));
                panel.PopOut_Timer.Set_Limit(TimeSpan.FromSeconds(0.5));
            }

            // Every stage tests Get_Time() for exact equality with the limit, so the timer must
            // hold at the limit rather than pass it; each stage then sets a later limit and
            // resumes.
            Scene_Timer = new Timer(Time_Manager);
            Scene_Timer.Set_Limit(TimeSpan.FromSeconds(1.75));
            Scene_Timer.OnLimitReach = LimitAction.Hold;
            // The meter fills over 2 s.
            Meter_Timer = new Timer(Time_Manager);
            Meter_Timer.Set_Limit(TimeSpan.FromSeconds(2));
            Meter_Timer.OnLimitReach = LimitAction.Hold;
        }

        public override void Update()
        {
            base.Update();
        }

        public override void Enter()
        {
            // On the first frame of Enter the layer is shown and the stage clock starts from 0.
            if (Init)
            {
                Scene_Layer.IsActive = true;
                Scene_Timer.Play();

                Init = false;
            }

            // The title pops in at 1.75 s and the name at 2.0 s. Entry completes at 2.5 s, when
            // the name's 0.5 s pop-in has finished.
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

            // These are called every frame so each animation advances once its PopIn_Timer has
            // been played.
            MatchPotResults.Pop_In();
            MatchMakerName.Pop_In();

            if (Scene_Timer.Get_Time() == TimeSpan.FromSeconds(2.5))
            {
                Entered = true;
            }

            base.Enter();
        }

        /// <summary>
        /// The host announces the pot, the panel pops in, the meter fills to the result with a
        /// click per percent and bounces, then the amounts won and lost and the winnings pop in.
        /// Once the host is done the exit starts; Exit decides where to go.
        /// </summary>
        public override void Run()
        {
            if (Init)
            {
                // Say_Next speaks with the box that did not speak last, so the host opposite the
                // random pick delivers the line.
                Host_Cue.Set_Random_SpokeLast();
                Host_Cue.Say_Next(this, Settings.VoiceLevel, HostScript.Line.MatchPotResults);

                Info_Frame.IsActive = true;
                Info.PopIn_Timer.Play();

                Scene_Timer.Set_Limit(TimeSpan.FromSeconds(0.5));
                Scene_Timer.Play();

                Init = false;
            }

            // The meter starts at 0.5 s, once the panel's 0.5 s pop-in is done. Its 2 s fill ends
            // at 2.5 s, which is when the meter bounces and the amount won pops in.
            if (Scene_Timer.Get_Time() == TimeSpan.FromSeconds(0.5))
            {
                Meter_Timer.Play();

                Scene_Timer.Set_Limit(TimeSpan.FromSeconds(2.5));
                Scene_Timer.Resume();
            }

            if (Scene_Timer.Get_Time() == TimeSpan.FromSeconds(2.5))
            {
                Meter.Bounce_Timer.Play();
                Gained.PopIn_Timer.Play();

                Scene_Timer.Set_Limit(TimeSpan.FromSeconds(2.75));
                Scene_Timer.Resume();
            }

            // The amount lost follows at 2.75 s and the winnings at 3.25 s. The screen then holds
            // until 5.0 s.
            if (Scene_Timer.Get_Time() == TimeSpan.FromSeconds(2.75))
            {
                Lost.PopIn_Timer.Play();

                Scene_Timer.Set_Limit(TimeSpan.FromSeconds(3.25));
                Scene_Timer.Resume();
            }

            if (Scene_Timer.Get_Time() == TimeSpan.FromSeconds(3.25))
            {
                Misc.PopIn_Timer.Play();

                Scene_Timer.Set_Limit(TimeSpan.FromSeconds(5.0));
                Scene_Timer.Resume();
            }

            // The fill follows Meter_Timer's elapsed time against its 2 s limit, so it only starts
            // moving once stage 0.5 s plays that timer.
            CurrentMeter_Result = Tool.TweenValues(0, MainGameScene.Game_Show.Current_MatchMaker.MatchResult,
                Tool.GetMilliseconds(Meter_Timer.Get_Time()), Tool.GetMilliseconds(Meter_Timer.Get_Limit()));
            MatchMeterGain.Screen.Scl.X = CurrentMeter_Result;

            // At most one click sounds per frame. A fill to 0.55 gives up to 55 clicks, fewer if a
            // frame skips several percents. A result of 0 gives no clicks and leaves "0%".
            if ((int)(CurrentMeter_Result * 100) != Previous_Amount_Met)
            {
                Previous_Amount_Met = (int)(CurrentMeter_Result * 100);
                Percent_Text.Set_Text(Previous_Amount_Met.ToString() + "%");
                Sound_Click1.Play(Settings.EffectLevel * 0.2f);
            }

            Info.Pop_In();
            Meter.Bounce();
            Gained.Pop_In();
            Lost.Pop_In();
            Misc.Pop_In();

            // Because the timer holds at 5.0 s, this check repeats every frame until the host's
            // line has stopped.
            if (Scene_Timer.Get_Time() == TimeSpan.FromSeconds(5.0) && Host_Cue.Is_NotTalking())
            {
                // Only starts the exit: Exit fades to the mode it picks.
                Switch_to_GameMode(GameScene.GameModes.MatchResults);
            }

            base.Run();
        }

        public override void Exit()
        {
            // Play restarts the clock, so Exit counts from 0. The title goes out at once, the name
            // at 0.25 s, and the choice of mode comes at 0.75 s, when the name's 0.5 s pop-out
            // ends.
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
                    MainGameScene.Game_Show.Decided_MatchMakers.Count == 0 &&
                    MainGameScene.Game_Show.Active_MatchMakers.Count > 0)
                {
                    // This runs before the branch below, so PrematureEnd is already set when that
                    // branch chooses Winner over MatchResults.
                    MainGameScene.Game_Show.Invoke_Premature_End();
                }

                // The first active match maker with MatchMade becomes current. Only if none has
                // made a match does the pass over the last one, where count equals the list size,
                // advance the round. With [A unmade, B made], B is chosen; with both unmade, the
                // check on B goes to RoundStart.
                if (MainGameScene.Game_Show.Active_MatchMakers.Count > 0)
                {
                    int count = 0;

                    foreach (MatchMaker M in MainGameScene.Game_Show.Active_MatchMakers)
                    {
                        count++;

                        if (M.MatchMade)
                        {
                            MainGameScene.Game_Show.Current_MatchMaker = M; // For the MatchMakerResults screen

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
                            MainGameScene.Game_Show.Increment_Round();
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

                // Moving the limit on to 2.0 s takes the timer past 0.75 s, so the fade is
                // requested only once.
                Scene_Timer.Set_Limit(TimeSpan.FromSeconds(2.0));
                Scene_Timer.Resume();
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
