using System;
using System.IO.IsolatedStorage;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.GamerServices;
using ThePerfectMatch.Objects;
using ThePerfectMatch.Scenes;
using GameFrame;
using GameFrame.Nodes;
using GameFrame.Nodes.Devices;
using GameFrame.Nodes.Elements;

namespace ThePerfectMatch.Menus {
	/// <summary>
	/// Setup screen: controllers sign match makers in and out, the four show options are cycled,
	/// and in trial mode only one option set may start a show.
	/// </summary>
	class GameSetupMenu : ThePerfectMatch.Scenes.Menu {

		enum SignInState { PoppingIn, In, PoppingOut, Out };
		/// <summary>
		/// Per-slot arrays hold four entries, one for each match maker slot or controller index.
		/// </summary>
		SignInState[] SignIn_State = new SignInState[4];
		/// <summary>
		/// Counts how many match maker slots each controller holds; Add_MatchMaker uses a count of
		/// 1 to hand the real player to the first slot.
		/// </summary>
		int[] Controller_MatchMaker_Amount = new int[4]; // [0] = Amount for player 1, [1] = Amount for player 2, [2] = ....
		Frame MatchMaker_Frame = new Frame();
		MatchMaker[] Match_Makers;
		GuiAction[] MatchMaker_Spot = new GuiAction[4];
		Frame[] MatchMaker_Spot_Frame = new Frame[4];
		Text[] MatchMaker_Text = new Text[4];
		Image[] Controller_Indicator = new Image[4];
		Image[] Controller_Indicator_List = new Image[4];
		int Total_Allowed_MatchMakers;
		int Allowed_MatchMakers;

		Frame Icon_Frame = new Frame();
		Frame Description_Frame = new Frame();

		Timer[] SignIn_DelayTimer = new Timer[4];

		bool StartGame;

		GuiAction Header, MatchMakerHeader, Help, GoldStar, MatchMaker_List, Icons, Descriptions;
		Text Header_Text, MatchMakerHeader_Text;

		GuiAction      AirTime, AirTime_Icon, AirTime_Description;
		Text AirTime_Text;
		GuiAction      AirTime_Pages;
		Texture2D[] AirTime_List;
		GuiAction          AirTime_List_Gui;
		int AirTime_Page;

		GuiAction           Contestant, Contestant_Icon, Contestant_Description;
		Text Contestant_Text;
		GuiAction           Contestant_Pages;
		Texture2D[] Contestant_List;
		GuiAction               Contestant_List_Gui;
		int Contestant_Page;

		GuiAction            MatchLevel, MatchLevel_Icon, MatchLevel_Description;
		Text MatchLevel_Text;
		GuiAction            MatchLevel_Pages;
		Texture2D[] MatchLevel_List;
		GuiAction                MatchLevel_List_Gui;
		int MatchLevel_Page;

		GuiAction      Rated, Rated_Icon, Rated_Description;
		Text Rated_Text;
		GuiAction      Rated_Pages;
		Texture2D[] Rated_List;
		GuiAction          Rated_List_Gui;
		int Rated_Page;

		GuiAction      Buy, Buy_Icon, Buy_Description;
		Text Buy_Text;
		Texture2D GameBought_ThankYou;

		Texture2D[] Info_List;
		GuiAction Info_List_Gui;
		int Info_Page;

		Timer Scene_Timer, Info_Timer, TrialNotice_Timer;

		enum PressingDirection { Nothing, Left, Right, Up, Down };
		PressingDirection Pressing_Dir = PressingDirection.Nothing;
		Selection AirTime_Selection, Contestant_Selection, MatchLevel_Selection, Rated_Selection, Buy_Selection;
		Selectables GameSetup_Selections;
		Selector GameSetup_Selector;

		GuiAction TrialNotice;
		enum TrialNoticeState { MovingIn, In, MovingOut, Out};
		TrialNoticeState TrialNotice_State = TrialNoticeState.Out;
		bool Showing_TrialNotice = false;

		GuiAction AirTime_NotAvailable, MatchLevel_NotAvailable, Rated_NotAvailable;

		Camera FadeScreen;

		public GameSetupMenu(SceneManager scene_manager, string name) : base(scene_manager, name) { }

		public override void Update() {
			base.Update();
		}

		public override void Enter() {
			if (Init) {
				Scene_Layer.IsActive = true;
				Scene_Timer.Play();
				Init = false;
			}
			// Each stage runs once when the timer reaches its limit, then raises the limit by 0.5
			// s and resumes, chaining the intro steps from 2 s to 4.5 s.
			if (Scene_Timer.Get_Time() == TimeSpan.FromSeconds(2)) {
				GameSetup_Selector.Body.MoveX_Timer.Play();
				Scene_Timer.Set_Limit(TimeSpan.FromSeconds(2.5));
				Scene_Timer.Resume();
			}
			if (Scene_Timer.Get_Time() == TimeSpan.FromSeconds(2.5)) {
				GoldStar.PopIn_Timer.Play();
				Scene_Timer.Set_Limit(TimeSpan.FromSeconds(3));
				Scene_Timer.Resume();
			}
			if (Scene_Timer.Get_Time() == TimeSpan.FromSeconds(3)) {
				Icons.PopIn_Timer.Play();
				Descriptions.PopIn_Timer.Play();
				Scene_Timer.Set_Limit(TimeSpan.FromSeconds(3.5));
				Scene_Timer.Resume();
			}
			if (Scene_Timer.Get_Time() == TimeSpan.FromSeconds(3.5)) {
				Header.MoveY_Timer.Play();
				MatchMakerHeader.PopIn_Timer.Play();
				Scene_Timer.Set_Limit(TimeSpan.FromSeconds(4));
				Scene_Timer.Resume();
			}
			if (Scene_Timer.Get_Time() == TimeSpan.FromSeconds(4)) {
				Help.PopIn_Timer.Play();
				Scene_Timer.Set_Limit(TimeSpan.FromSeconds(4.5));
				Scene_Timer.Resume();
			}
			// These run every frame so started animations keep advancing after their trigger frame
			// passes.
			Header.Move_Y();
			Help.Pop_In();
			GoldStar.Pop_In();
			GameSetup_Selector.Body.Move_X();
			Icons.Pop_In();
			Descriptions.Pop_In();
			MatchMakerHeader.Pop_In();
			if (Scene_Timer.Get_Time() == TimeSpan.FromSeconds(4.5)) {
				Entered = true;
			}
			base.Enter();
		}

		public override void Exit() {
			if (Init) {
				Init = false;
			}
			Exited = true;
			base.Exit();
		}

		public override void Controller_Input() {
			// All input is ignored while the trial notice is on screen or animating.
			if (TrialNotice_State == TrialNoticeState.Out) {
				Controller start = Controller_Manager.Pressed_Start();
				if (start != null) {
					Player_Manager.Add_Player(start);
				}
				bool Add_or_Remove_MatchMaker = true;
				// Sign-in changes wait until no slot is still popping in or out, so one slot never
				// gets two changes mid-animation.
				foreach (SignInState state in SignIn_State) {
					if (state == SignInState.PoppingOut || state == SignInState.PoppingIn) {
						Add_or_Remove_MatchMaker = false;
					}
				}
				if (Add_or_Remove_MatchMaker) {
					foreach (Player player in Player_Manager.Players) {
						// A per-controller delay keeps a held button from adding or removing
						// several slots on consecutive frames.
						if (SignIn_DelayTimer[(int)player.Controller.Index].Get_Time() == TimeSpan.FromSeconds(0)) {
							if (player.Controller.Start_Down()) {
								// Rated shows allow each controller one slot, and only with a
								// signed-in profile; unrated shows let one controller fill several
								// slots.
								if ((MainGameScene.Game_Show.Rated == GameShow.RatedState.No) ||
									(MainGameScene.Game_Show.Rated == GameShow.RatedState.Yes && Controller_MatchMaker_Amount[(int)player.Controller.Index] == 0 && player.Profile != null)) {
									// Takes the first free slot below Allowed_MatchMakers; the
									// delay timer starts even when every slot is full.
									for (int n = 0; n < Allowed_MatchMakers; n++) {
										if (Match_Makers[n].Player_Info == null) {
											Add_MatchMaker(player, n);
											Sound_Pop1.Play(Settings.EffectLevel);
											break;
										}
									}
									SignIn_DelayTimer[(int)player.Controller.Index].Play();
								}
							}
							if (player.Controller.X_Down()) {
								// Searches from the highest slot down, so a controller's most
								// recently filled slot is removed first.
								for (int n = Total_Allowed_MatchMakers - 1; n >= 0; n--) {
									if (Match_Makers[n].Player_Info != null && Match_Makers[n].Player_Info.Controller.Index.Equals(player.Controller.Index)) {
										Remove_MatchMaker(player, n);
										Sound_Dud.Play(Settings.EffectLevel);
										break;
									}
								}
								SignIn_DelayTimer[(int)player.Controller.Index].Play();
							}
						}
					}
				}

				if (Controller_in_Use.DPadUp_Down() || Controller_in_Use.LeftThumbstickUp_Down()) {
					GameSetup_Selector.Move_Minus();
				}
				if (Controller_in_Use.DPadDown_Down() || Controller_in_Use.LeftThumbstickDown_Down()) {
					GameSetup_Selector.Move_Plus();
				}
				if (Delay_Timer.Get_Time() == TimeSpan.FromSeconds(0)) {
					if (Controller_in_Use.A_Down()) {
						// A show needs slot 0 filled before it can start.
						if (Match_Makers[0].Player_Info != null) {
							if (Guide.IsTrialMode) {
								// Trial copies may start only a Morning, Shallow, unrated show;
								// any other choice brings up the trial notice.
								if (MainGameScene.Game_Show.Air_Time == GameShow.AirTime.Morning && MainGameScene.Game_Show.Match_Level == GameShow.MatchLevel.Shallow && MainGameScene.Game_Show.Rated == GameShow.RatedState.No) {
									StartGame = true;
									Fade_to_GameMode(GameScene.GameModes.ShowIntro);
									Delay_Timer.Play();
									Sound_Pop1.Play(Settings.EffectLevel);
								}
								else {
									TrialNotice_State = TrialNoticeState.MovingIn;
									Delay_Timer.Play();
									Sound_Dud.Play(Settings.EffectLevel);
								}
							}
							else {
								StartGame = true;
								Fade_to_GameMode(GameScene.GameModes.ShowIntro);
								Delay_Timer.Play();
								Sound_Pop1.Play(Settings.EffectLevel);
							}
						}
						else {
							Delay_Timer.Play();
							Sound_Dud.Play(Settings.EffectLevel);
						}
					}
					if (Controller_in_Use.B_Down()) {
						Fade_to_GameMode(GameScene.GameModes.Main);
						Delay_Timer.Play();
						Sound_Pop2.Play(Settings.EffectLevel);
					}
				}
			}
		}

		public bool Remove_MatchMaker(Player player, int n) {
			if (Match_Makers[n].Player_Info != null && SignIn_State[n] == SignInState.In) {
				// The controller's count drops before the slot's owner is checked, so it also
				// falls when that check fails and nothing is removed.
				Controller_MatchMaker_Amount[(int)player.Controller.Index]--;
				if (Match_Makers[n].Player_Info.Controller.Index.Equals(player.Controller.Index)) {
					// Remove Player.
					Match_Makers[n] = new MatchMaker(null);
					SignIn_DelayTimer[(int)player.Controller.Index].Play();
					return true;
				}
			}
			return false;
		}

		public bool Add_MatchMaker(Player player, int n) {
			if (Match_Makers[n].Player_Info == null && SignIn_State[n] == SignInState.Out) {
				Controller_MatchMaker_Amount[(int)player.Controller.Index]++;
				// The first slot a controller takes gets the real player and profile; later ones
				// get a fresh player on the same controller.
				if (Controller_MatchMaker_Amount[(int)player.Controller.Index] == 1) {
					// Add Player.
					Match_Makers[n] = new MatchMaker(player);
				}
				else {
					Match_Makers[n] = new MatchMaker(new Player(player.Controller));
				}
				// Slots without a profile are named by slot number, e.g. slot index 2 gives
				// "Player 3".
				if (Match_Makers[n].Player_Info.Profile == null) {
					Match_Makers[n].Name = "Player " + (n + 1);
				}
				// The slot shows the icon of the controller that filled it.
				Controller_Indicator[n].Txtr = Controller_Indicator_List[(int)player.Controller.Index].Txtr;
				SignIn_DelayTimer[(int)player.Controller.Index].Play();
				return true;
			}
			return false;
		}

		public void Change_AirTime() {
			if (Delay_Timer.Get_Time() == TimeSpan.FromSeconds(0)) {
				if (Controller_in_Use.DPadLeft_Down() || Controller_in_Use.LeftThumbstickLeft_Down()) {
					// Stepping below the first value wraps to Evening and stepping past Evening
					// wraps to Morning, so the page index always stays in range.
					MainGameScene.Game_Show.Air_Time--;
					if (MainGameScene.Game_Show.Air_Time < 0) {
						MainGameScene.Game_Show.Air_Time = GameShow.AirTime.Evening;
					}
					// The page index equals the enum's numeric value, so the option's image list
					// must follow the enum order.
					AirTime_Page = (int)MainGameScene.Game_Show.Air_Time;
					AirTime_Text.Set_Text("Air Time: " + MainGameScene.Game_Show.Air_Time);
					Change_Info_Page();
					Delay_Timer.Play();
					Sound_Click1.Play(Settings.EffectLevel);
				}
				if (Controller_in_Use.DPadRight_Down() || Controller_in_Use.LeftThumbstickRight_Down()) {
					MainGameScene.Game_Show.Air_Time++;
					if (MainGameScene.Game_Show.Air_Time > GameShow.AirTime.Evening) {
						MainGameScene.Game_Show.Air_Time = GameShow.AirTime.Morning;
					}
					AirTime_Page = (int)MainGameScene.Game_Show.Air_Time;
					AirTime_Text.Set_Text("Air Time: " + MainGameScene.Game_Show.Air_Time);
					Change_Info_Page();
					Delay_Timer.Play();
					Sound_Click2.Play(Settings.EffectLevel);
				}
			}
		}

		public void Change_Contestant() {
			if (Delay_Timer.Get_Time() == TimeSpan.FromSeconds(0)) {
				if (Controller_in_Use.DPadLeft_Down() || Controller_in_Use.LeftThumbstickLeft_Down()) {
					// Wraps between Male and Female in both directions.
					MainGameScene.Game_Show.Contestant_Gender--;
					if (MainGameScene.Game_Show.Contestant_Gender < 0) {
						MainGameScene.Game_Show.Contestant_Gender = GameShow.ContestantGender.Female;
					}
					Contestant_Page = (int)MainGameScene.Game_Show.Contestant_Gender;
					Contestant_Text.Set_Text("Contestant: " + MainGameScene.Game_Show.Contestant_Gender);
					Change_Info_Page();
					Delay_Timer.Play();
					Sound_Click1.Play(Settings.EffectLevel);
				}
				if (Controller_in_Use.DPadRight_Down() || Controller_in_Use.LeftThumbstickRight_Down()) {
					MainGameScene.Game_Show.Contestant_Gender++;
					if (MainGameScene.Game_Show.Contestant_Gender > GameShow.ContestantGender.Female) {
						MainGameScene.Game_Show.Contestant_Gender = GameShow.ContestantGender.Male;
					}
					Contestant_Page = (int)MainGameScene.Game_Show.Contestant_Gender;
					Contestant_Text.Set_Text("Contestant: " + MainGameScene.Game_Show.Contestant_Gender);
					Change_Info_Page();
					Delay_Timer.Play();
					Sound_Click2.Play(Settings.EffectLevel);
				}
			}
		}

		public void Change_MatchLevel() {
			if (Delay_Timer.Get_Time() == TimeSpan.FromSeconds(0)) {
				if (Controller_in_Use.DPadLeft_Down() || Controller_in_Use.LeftThumbstickLeft_Down()) {
					// Wraps between Shallow and Deep in both directions.
					MainGameScene.Game_Show.Match_Level--;
					if (MainGameScene.Game_Show.Match_Level < 0) {
						MainGameScene.Game_Show.Match_Level = GameShow.MatchLevel.Deep;
					}
					MatchLevel_Page = (int)MainGameScene.Game_Show.Match_Level;
					MatchLevel_Text.Set_Text("Match Level: " + MainGameScene.Game_Show.Match_Level);
					Change_Info_Page();
					Delay_Timer.Play();
					Sound_Click1.Play(Settings.EffectLevel);
				}
				if (Controller_in_Use.DPadRight_Down() || Controller_in_Use.LeftThumbstickRight_Down()) {
					MainGameScene.Game_Show.Match_Level++;
					if (MainGameScene.Game_Show.Match_Level > GameShow.MatchLevel.Deep) {
						MainGameScene.Game_Show.Match_Level = GameShow.MatchLevel.Shallow;
					}
					MatchLevel_Page = (int)MainGameScene.Game_Show.Match_Level;
					MatchLevel_Text.Set_Text("Match Level: " + MainGameScene.Game_Show.Match_Level);
					Change_Info_Page();
					Delay_Timer.Play();
					Sound_Click2.Play(Settings.EffectLevel);
				}
			}
		}

		public void Change_Rated() {
			if (Delay_Timer.Get_Time() == TimeSpan.FromSeconds(0)) {
				if (Controller_in_Use.DPadLeft_Down() || Controller_in_Use.LeftThumbstickLeft_Down()) {
					// Wraps between No and Yes in both directions.
					MainGameScene.Game_Show.Rated--;
					if (MainGameScene.Game_Show.Rated < 0) {
						MainGameScene.Game_Show.Rated = GameShow.RatedState.Yes;
					}
					Rated_Page = (int)MainGameScene.Game_Show.Rated;
					Rated_Text.Set_Text("Rated: " + MainGameScene.Game_Show.Rated);
					Change_Info_Page();
					Delay_Timer.Play();
					Sound_Click1.Play(Settings.EffectLevel);
				}
				if (Controller_in_Use.DPadRight_Down() || Controller_in_Use.LeftThumbstickRight_Down()) {
					MainGameScene.Game_Show.Rated++;
					if (MainGameScene.Game_Show.Rated > GameShow.RatedState.Yes) {
						MainGameScene.Game_Show.Rated = GameShow.RatedState.No;
					}
					Rated_Page = (int)MainGameScene.Game_Show.Rated;
					Rated_Text.Set_Text("Rated: " + MainGameScene.Game_Show.Rated);
					Change_Info_Page();
					Delay_Timer.Play();
					Sound_Click2.Play(Settings.EffectLevel);
				}
			}
		}

		public void Purchase_Game() {
			if (Delay_Timer.Get_Time() == TimeSpan.FromSeconds(0)) {
				if (Controller_in_Use.Y_Down()) {
					MainGameScene.Purchase_Game();
					Delay_Timer.Play();
					Sound_Pop1.Play(Settings.EffectLevel);
				}
			}
		}

		public void Setup_GameShow() {
		}

		public void Change_Info_Page() {
			// Starts a two-phase swap that Update_Info runs: 0.2 s popping out, then 0.6 s popping
			// in.
			Info_List_Gui.PopOut_Timer.Play();
			Info_Timer.Set_Limit(TimeSpan.FromSeconds(0.2f));
			Info_Timer.Play();
		}

		public void Update_Info() {
			// The new image is set only at exactly 0.2 s, while the old one is hidden, so the
			// change is not seen on screen.
			if (Info_Timer.Get_Time() <= TimeSpan.FromSeconds(0.2f)) {
				Info_List_Gui.Pop_Out();
				if (Info_Timer.Get_Time() == TimeSpan.FromSeconds(0.2f)) {
					Info_List_Gui.PopOut_Timer.Set_Time(TimeSpan.FromSeconds(0));
					Info_List_Gui.PopIn_Timer.Play();
					Info_List_Gui.Img.Images[0].Txtr = Info_List[Info_Page];
					Info_Timer.Set_Limit(TimeSpan.FromSeconds(0.6f));
					Info_Timer.Resume();
				}
			}
			else {
				Info_List_Gui.Pop_In();
				if (Info_Timer.Get_Time() == TimeSpan.FromSeconds(0.6f)) {
					// Resets the limit to zero so the next Change_Info_Page starts again from the
					// pop-out phase.
					Info_Timer.Set_Limit(TimeSpan.FromSeconds(0));
					Info_Timer.Stop();
				}
			}
		}

		public void Show_TrialNotice() {
			// Sets the slide-in once per showing; Showing_TrialNotice stays true until the
			// slide-out ends.
			if (!Showing_TrialNotice) {
				if (TrialNotice_State == TrialNoticeState.MovingIn) {
					TrialNotice.Img.IsActive = true;
					TrialNotice.MoveX_Start = -1000;
					TrialNotice.MoveX_Finish = 0;
					TrialNotice.Set_MoveIn();
					Showing_TrialNotice = true;
					TrialNotice.MoveX_Timer.Set_Time(TimeSpan.FromSeconds(0));
					TrialNotice.MoveX_Timer.Play();
				}
			}
			if (TrialNotice_State == TrialNoticeState.In) {
				// The notice starts to leave when its display timer reads zero.
				if (TrialNotice_Timer.Get_Time() == TimeSpan.FromSeconds(0)) {
					TrialNotice.MoveX_Start = 0;
					TrialNotice.MoveX_Finish = 1000;
					TrialNotice.Set_MoveOut();
					TrialNotice_State = TrialNoticeState.MovingOut;
					TrialNotice.MoveX_Timer.Play();
				}
			}
			// The end of the move decides the next state: a finished slide-in starts the display
			// timer, a finished slide-out hides the notice.
			if (TrialNotice.MoveX_Timer.Get_Time() == TrialNotice.MoveX_Timer.Get_Limit()) {
				if (TrialNotice_State == TrialNoticeState.MovingIn) {
					TrialNotice_Timer.Play();
					TrialNotice_State = TrialNoticeState.In;
				}
				if (TrialNotice_State == TrialNoticeState.MovingOut) {
					TrialNotice.Img.IsActive = false;
					TrialNotice_State = TrialNoticeState.Out;
					Showing_TrialNotice = false;
				}
			}
			if (TrialNotice_State == TrialNoticeState.MovingIn) {
				// The backdrop darkens by 0.05 per frame up to 0.75 opacity, so it reaches full
				// dimness in 15 frames, and fades back the same way.
				FadeScreen.Rendering.Opacity += 0.05f;
				if (FadeScreen.Rendering.Opacity > 0.75f) {
					FadeScreen.Rendering.Opacity = 0.75f;
				}
			}
			if (TrialNotice_State == TrialNoticeState.MovingOut) {
				FadeScreen.Rendering.Opacity -= 0.05f;
				if (FadeScreen.Rendering.Opacity < 0) {
					FadeScreen.Rendering.Opacity = 0;
				}
			}
			TrialNotice.Move_X();
		}

		public override void On_End_Of_Fade() {
			// The chosen match makers pass to the show only when the fade came from starting a
			// game, not from backing out with B.
			if (StartGame) {
				MainGameScene.Game_Show.Set_GameShow(MainGameScene, Match_Makers);
			}
			base.On_End_Of_Fade();
		}

		public override void Trial_Mode() {
			// Once the game is bought, all four slots open, the not-available overlays are removed
			// from the locked options, and the purchase option shows a thank-you.
			if (!Guide.IsTrialMode) {
				Buy_Text.Set_Text("Bought");
				Buy_Description.Img.Images[0].Txtr = GameBought_ThankYou;
				Allowed_MatchMakers = 4;
				AirTime_List_Gui.Img.Remove_Frame(AirTime_NotAvailable.Img);
				MatchLevel_List_Gui.Img.Remove_Frame(MatchLevel_NotAvailable.Img);
				Rated_List_Gui.Img.Remove_Frame(Rated_NotAvailable.Img);
				base.Trial_Mode();
			}
		}
	}
}
