/*
 * Runs the game setup menu. Players pick the show's air time, contestant, match level and rating,
 * or buy the game, and sign match makers into four slots with Start and X. Enter plays the intro
 * animations in half-second steps off Scene_Timer. Run then, every frame, animates slots as they
 * are filled or emptied, applies left and right presses to the current option, swaps that option's
 * page through Change_Info_Page and Update_Info, and moves the trial notice. Pressing A with slot
 * 0 filled fades to the show intro, and On_End_Of_Fade writes the chosen pages into the shared
 * GameShow and builds it from the match makers. Trial_Mode unlocks the locked options and the
 * extra slots once the game is no longer a trial.
 */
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
	class GameSetupMenu : ThePerfectMatch.Scenes.Menu {

		/// <summary>
		/// A slot cycles Out, PoppingIn, In, PoppingOut and back to Out in Run. Add_MatchMaker acts
		/// only on an Out slot and Remove_MatchMaker only on an In slot, and Controller_Input takes
		/// no sign-ins while any slot is in a popping state.
		/// </summary>
		enum SignInState { PoppingIn, In, PoppingOut, Out };
		/// <summary>
		/// Per-slot arrays hold four entries, one for each match maker slot or controller index.
		/// Slots start empty (Out), the state sign-in waits for.
		/// </summary>
		SignInState[] SignIn_State = { SignInState.Out, SignInState.Out, SignInState.Out, SignInState.Out };
		/// <summary>
		/// Indexed by controller index, not by slot. Add_MatchMaker hands the controller's own
		/// player to its first slot and a new Player on the same controller to any later one. With
		/// Rated set to Yes, a controller may sign in only while its count is 0.
		/// </summary>
		int[] Controller_MatchMaker_Amount = new int[4]; // [0] = Amount for player 1, [1] = Amount for player 2, [2] = ....
		Frame MatchMaker_Frame = new Frame();
		/// <summary>
		/// A slot is empty when its Player_Info is null. Removing a match maker puts a new
		/// MatchMaker(null) in the slot rather than clearing the old one.
		/// </summary>
		MatchMaker[] Match_Makers;
		GuiAction[] MatchMaker_Spot = new GuiAction[4];
		Frame[] MatchMaker_Spot_Frame = new Frame[4];
		Text[] MatchMaker_Text = new Text[4];
		/// <summary>
		/// Per slot: shows the texture of the controller that filled it, copied from
		/// Controller_Indicator_List, which is indexed by controller index.
		/// </summary>
		Image[] Controller_Indicator = new Image[4];
		Image[] Controller_Indicator_List = new Image[4];
		/// <summary>
		/// Bounds the backwards scan for removals, so match makers in any of the four slots can be
		/// removed.
		/// </summary>
		int Total_Allowed_MatchMakers;
		/// <summary>
		/// Bounds the forward scan for free slots when signing in: 1 in trial, and Trial_Mode
		/// raises it to 4.
		/// </summary>
		int Allowed_MatchMakers;

		Frame Icon_Frame = new Frame();
		Frame Description_Frame = new Frame();

		/// <summary>
		/// Per controller index, a 0.5 s lockout. A controller's Start and X presses count only
		/// while its timer reads zero.
		/// </summary>
		Timer[] SignIn_DelayTimer = new Timer[4];

		/// <summary>
		/// Set only when A starts the show, so On_End_Of_Fade builds the show after that fade and
		/// not after the fade back to the main menu.
		/// </summary>
		bool StartGame;

		GuiAction Header, MatchMakerHeader, Help, GoldStar, MatchMaker_List, Icons, Descriptions;
		Text Header_Text, MatchMakerHeader_Text;

		GuiAction      AirTime, AirTime_Icon, AirTime_Description;
		Text AirTime_Text;
		GuiAction      AirTime_Pages;
		/// <summary>
		/// One page texture per enum value, in enum order. AirTime_Page is both the index into this
		/// list and the int value of the chosen enum, and Setup_GameShow casts it back.
		/// </summary>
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

		/// <summary>
		/// The list, gui and page that Update_Info is swapping. They start as Air Time's, so
		/// Update_Info has a target before any option changes.
		/// </summary>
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
		/// <summary>
		/// The notice blocks option changes and Controller_Input until it is back to Out.
		/// </summary>
		TrialNoticeState TrialNotice_State = TrialNoticeState.Out;
		/// <summary>
		/// Stops the move-in setup in Show_TrialNotice from rerunning on every frame of MovingIn.
		/// </summary>
		bool Showing_TrialNotice = false;

		GuiAction AirTime_NotAvailable, MatchLevel_NotAvailable, Rated_NotAvailable;

		/// <summary>
		/// An overlay whose opacity Show_TrialNotice raises toward 0.75 as the notice comes in and
		/// lowers to 0 as it leaves.
		/// </summary>
		Camera FadeScreen;

		public GameSetupMenu(SceneManager scene_manager, string name) : base(scene_manager, name) { }

		/// <summary>
		/// Header at the top, the five entries in a column with the current entry's icon over the
		/// gold star on the left and its description and page on the right, the four match maker
		/// spots in a row above the help, and the trial notice over a darkening screen.
		/// </summary>
		public override void Load() {
			base.Load();
			// A new setup starts from a fresh show, so nothing of an earlier show is kept.
			MainGameScene.Game_Show.Init_GameShow();

			Header_Text = Create_Text("Game Setup");
			Header_Text.Body.Pos = new Vector3(-95, -16, 0);
			// The header drops in from 200 above its place over 0.5 s, once Enter plays its
			// MoveY_Timer at 3.5 s.
			Header = new GuiAction(Settings, this, Scene_Layer, Header_Text.Body);
			Header.General_Frame.Pos = new Vector3(640, 50, 0);
			Header.MoveY_Start = -200;
			Header.MoveY_Finish = 0;
			Header.MoveY_Timer.Set_Limit(TimeSpan.FromSeconds(0.5));

			GoldStar = Create_Gui(Scene_Layer, "Game/Menus/Gold_Star", 180, 300);

			// The labels read the values Init_GameShow just set, while every page list starts on
			// the page for its enum's first name (see Create_Pages).
			AirTime_Selection = Create_Selection("Air Time: " + MainGameScene.Game_Show.Air_Time,
				"Game/Menus/GameSetup/Desc_AirTime", out AirTime, out AirTime_Text, out AirTime_Description);
			Contestant_Selection = Create_Selection("Contestant: " + MainGameScene.Game_Show.Contestant_Gender,
				"Game/Menus/GameSetup/Desc_Contestant", out Contestant, out Contestant_Text, out Contestant_Description);
			MatchLevel_Selection = Create_Selection("Match Level: " + MainGameScene.Game_Show.Match_Level,
				"Game/Menus/GameSetup/Desc_MatchLevel", out MatchLevel, out MatchLevel_Text, out MatchLevel_Description);
			Rated_Selection = Create_Selection("Rated: " + MainGameScene.Game_Show.Rated,
				"Game/Menus/GameSetup/Desc_Rated", out Rated, out Rated_Text, out Rated_Description);
			Buy_Selection = Create_Selection("Buy", "Game/Menus/GameSetup/Desc_Buy", out Buy, out Buy_Text, out Buy_Description);
			GameBought_ThankYou = Load_Texture2D("Game/Menus/GameSetup/Desc_Bought");

			// Pages are loaded by enum name; a value named Morning, for example, loads
			// "Game/Menus/GameSetup/Desc_AirTime_Morning".
			AirTime_Pages = Create_Pages(AirTime_Selection, "AirTime", typeof(GameShow.AirTime), out AirTime_List, out AirTime_List_Gui);
			Contestant_Pages = Create_Pages(Contestant_Selection, "Contestant", typeof(GameShow.ContestantGender), out Contestant_List, out Contestant_List_Gui);
			MatchLevel_Pages = Create_Pages(MatchLevel_Selection, "MatchLevel", typeof(GameShow.MatchLevel), out MatchLevel_List, out MatchLevel_List_Gui);
			Rated_Pages = Create_Pages(Rated_Selection, "Rated", typeof(GameShow.RatedState), out Rated_List, out Rated_List_Gui);
			Info_List = AirTime_List;
			Info_List_Gui = AirTime_List_Gui;

			// In trial the locked options' pages are covered; Trial_Mode takes the covers off.
			AirTime_NotAvailable = Create_Gui(null, "Game/Menus/GameSetup/Desc_NotAvailable", 0, 0);
			MatchLevel_NotAvailable = Create_Gui(null, "Game/Menus/GameSetup/Desc_NotAvailable", 0, 0);
			Rated_NotAvailable = Create_Gui(null, "Game/Menus/GameSetup/Desc_NotAvailable", 0, 0);
			// Each cover is framed inside its option's page gui, so it pops in and out with
			// whatever page is showing, and Z 1 keeps it above the page.
			AirTime_List_Gui.Img.Add_Frame(AirTime_NotAvailable.Img);
			MatchLevel_List_Gui.Img.Add_Frame(MatchLevel_NotAvailable.Img);
			Rated_List_Gui.Img.Add_Frame(Rated_NotAvailable.Img);
			AirTime_NotAvailable.Img.Pos.Z = MatchLevel_NotAvailable.Img.Pos.Z = Rated_NotAvailable.Img.Pos.Z = 1;

			AirTime_Icon = Create_Gui(null, "Game/Menus/GameSetup/Icon_AirTime", 0, 0);
			Contestant_Icon = Create_Gui(null, "Game/Menus/GameSetup/Icon_Contestant", 0, 0);
			MatchLevel_Icon = Create_Gui(null, "Game/Menus/GameSetup/Icon_MatchLevel", 0, 0);
			Rated_Icon = Create_Gui(null, "Game/Menus/GameSetup/Icon_Rated", 0, 0);
			Buy_Icon = Create_Gui(null, "Game/Menus/GameSetup/Icon_Buy", 0, 0);
			// Each icon is attached to its own entry, and the foreach below gives all attached
			// content 0.25 s pops.
			AirTime_Selection.Add_Content(AirTime_Icon);
			Contestant_Selection.Add_Content(Contestant_Icon);
			MatchLevel_Selection.Add_Content(MatchLevel_Icon);
			Rated_Selection.Add_Content(Rated_Icon);
			Buy_Selection.Add_Content(Buy_Icon);

			// The order here fixes CurrentSelection: 0 Air Time, 1 Contestant, 2 Match Level, 3
			// Rated, 4 Buy, as Run's switch expects.
			GameSetup_Selections = new Selectables(this, new Selection[] { AirTime_Selection, Contestant_Selection, MatchLevel_Selection, Rated_Selection, Buy_Selection });
			GameSetup_Selector = new Selector(Settings, this, Scene_Layer, GameSetup_Selections);
			// A column: up and down step through the entries; it slides in from the left.
			GameSetup_Selector.Set_X_Path(new GuidedPoint[] { new GuidedPoint(0, 0, 0, 0), new GuidedPoint(0, 100, 0, 0) });
			GameSetup_Selector.Set_Y_Path(new GuidedPoint[] { new GuidedPoint(-120, 0, 0, 0), new GuidedPoint(120, 100, 0, 0) });
			GameSetup_Selector.Body.General_Frame.Pos = new Vector3(290, 300, 0);
			// The column starts 800 to the left and slides to its place over 0.5 s when Enter
			// plays MoveX_Timer at 2 s.
			GameSetup_Selector.Body.MoveX_Start = -800;
			GameSetup_Selector.Body.MoveX_Finish = 0;
			GameSetup_Selector.Body.MoveX_Timer.Set_Limit(TimeSpan.FromSeconds(0.5));
			foreach (Selection selection in GameSetup_Selections.Selections) {
				foreach (GuiAction content in selection.AttachedContent) {
					content.PopIn_Timer.Set_Limit(TimeSpan.FromSeconds(0.25));
					content.PopOut_Timer.Set_Limit(TimeSpan.FromSeconds(0.25));
				}
			}

			// Descriptions and pages pop in on their own panel on the right, icons on theirs on the
			// left.
			GameSetup_Selector.Body_Frame.Remove_Frame(GameSetup_Selector.Attachments_Frame);
			// Description_Frame becomes the attachments' parent, placed by Descriptions at (1010,
			// 250).
			Description_Frame.Add_Frame(GameSetup_Selector.Attachments_Frame);
			// Icons leave the attachments frame for Icon_Frame, which sits at the gold star's
			// point (180, 300) with Z 1.
			foreach (GuiAction icon in new GuiAction[] { AirTime_Icon, Contestant_Icon, MatchLevel_Icon, Rated_Icon, Buy_Icon }) {
				GameSetup_Selector.Attachments_Frame.Remove_Frame(icon.General_Frame);
				Icon_Frame.Add_Frame(icon.General_Frame);
			}
			Icons = new GuiAction(Settings, this, Scene_Layer, Icon_Frame);
			Icons.General_Frame.Pos = new Vector3(180, 300, 1);
			Descriptions = new GuiAction(Settings, this, Scene_Layer, Description_Frame);
			Descriptions.General_Frame.Pos = new Vector3(1010, 250, 0);

			MatchMakerHeader_Text = Create_Text("Match Makers");
			MatchMakerHeader_Text.Body.Pos = new Vector3(-114, -16, 0);
			MatchMakerHeader = new GuiAction(Settings, this, Scene_Layer, MatchMakerHeader_Text.Body);
			MatchMakerHeader.General_Frame.Pos = new Vector3(640, 465, 0);

			// Each spot shows the indicator of the controller that filled it and the match maker's
			// name; it pops in and out as the slot is signed in and out (see Run).
			Match_Makers = new MatchMaker[4];
			// Spot n sits at x = -516 + 300n within the list placed at 640: slot 0 at 124, slot 3
			// at 1024.
			for (int n = 0; n < 4; n++) {
				Match_Makers[n] = new MatchMaker(null);
				// Textures Con_1 to Con_4 are indexed by controller index, so Add_MatchMaker can
				// show which controller took a slot.
				Controller_Indicator_List[n] = new Image(Load_Texture2D("Game/Menus/GameSetup/Con_" + (n + 1)));
				// Starts with slot n's own texture; Add_MatchMaker replaces it with the signing
				// controller's.
				Controller_Indicator[n] = new Image(Controller_Indicator_List[n].Txtr);
				Controller_Indicator[n].Pos_Cntr = new Vector3(.5f, .5f, 0);
				MatchMaker_Text[n] = Create_Text("");
				MatchMaker_Text[n].Body.Pos = new Vector3(74, -16, 1);
				MatchMaker_Spot_Frame[n] = new Frame();
				MatchMaker_Spot_Frame[n].Add_Image(Controller_Indicator[n]);
				MatchMaker_Spot_Frame[n].Add_Frame(MatchMaker_Text[n].Body);
				// No layer is passed here; the spot is added to MatchMaker_Frame below and placed
				// relative to MatchMaker_List.
				MatchMaker_Spot[n] = new GuiAction(Settings, this, MatchMaker_Spot_Frame[n]);
				MatchMaker_Spot[n].General_Frame.Pos = new Vector3(-516 + 300 * n, 0, 0);
				MatchMaker_Spot[n].PopIn_Timer.Set_Limit(TimeSpan.FromSeconds(0.5));
				MatchMaker_Spot[n].PopOut_Timer.Set_Limit(TimeSpan.FromSeconds(0.5));
				MatchMaker_Frame.Add_Frame(MatchMaker_Spot[n].General_Frame);

				SignIn_DelayTimer[n] = new Timer(Time_Manager);
				SignIn_DelayTimer[n].Set_Limit(TimeSpan.FromSeconds(0.5));
				SignIn_DelayTimer[n].OnLimitReach = LimitAction.No_Action;
			}
			MatchMaker_List = new GuiAction(Settings, this, Scene_Layer, MatchMaker_Frame);
			MatchMaker_List.General_Frame.Pos = new Vector3(640, 555, 0);
			// Trial copies take one match maker; Trial_Mode opens all four once the game is bought.
			Total_Allowed_MatchMakers = 4;
			Allowed_MatchMakers = 1;

			Help = Create_Gui(Scene_Layer, "Game/Menus/GameSetup/Help_GameSetup", 640, 670);
			// These panels pop in over 0.5 s when Enter plays their pop-in timers.
			foreach (GuiAction panel in new GuiAction[] { GoldStar, Icons, Descriptions, MatchMakerHeader, Help }) {
				panel.PopIn_Timer.Set_Limit(TimeSpan.FromSeconds(0.5));
			}

			// The notice slides across above a black screen that dims everything else (Z 55
			// between the menu's 50 and the notice's 60).
			TrialNotice = Create_Gui(Scene_Layer, "Game/Menus/GameSetup/Desc_Trial", 640, 360);
			TrialNotice.General_Frame.Pos.Z = 10;
			TrialNotice.MoveX_Timer.Set_Limit(TimeSpan.FromSeconds(0.5));
			TrialNotice.Img.IsActive = false;
			FadeScreen = new Camera();
			FadeScreen.Screen.Width = 1280;
			FadeScreen.Screen.Height = 720;
			FadeScreen.View.Width = 10;
			FadeScreen.View.Height = 10;
			FadeScreen.Screen.Pos.Z = 55;
			FadeScreen.Rendering.Opacity = 0;
			FadeScreen.Add_to_Scene(this);
			// Drawn into the main game screen camera, with opacity 0 until the notice comes in.
			FadeScreen.Rendering.Add_to_Camera(MainGameScene.GameScreen);

			Scene_Timer = new Timer(Time_Manager);
			// Enter drives the intro from this timer: it holds at each limit, Enter acts on the
			// exact held time, then raises the limit by 0.5 s and resumes.
			Scene_Timer.Set_Limit(TimeSpan.FromSeconds(2));
			Scene_Timer.OnLimitReach = LimitAction.Hold;
			// Holds at each limit Change_Info_Page and Update_Info set; idle at zero.
			Info_Timer = new Timer(Time_Manager);
			Info_Timer.Set_Limit(TimeSpan.FromSeconds(0));
			Info_Timer.OnLimitReach = LimitAction.Hold;
			// How long the notice stays; back at zero at its limit, when it leaves.
			TrialNotice_Timer = new Timer(Time_Manager);
			TrialNotice_Timer.Set_Limit(TimeSpan.FromSeconds(2));
			TrialNotice_Timer.OnLimitReach = LimitAction.No_Action;
		}

		/// <summary>
		/// An option's pages, one per value of its enum in the enum's order (Change_* use the value
		/// as the page index), shown under the option's description.
		/// </summary>
		GuiAction Create_Pages(Selection selection, string option, Type values, out Texture2D[] list, out GuiAction list_gui) {
			// Page i loads from names[i], so page i matches the enum value whose name is at index
			// i of Enum.GetNames.
			string[] names = Enum.GetNames(values);
			list = new Texture2D[names.Length];
			for (int n = 0; n < names.Length; n++) {
				list[n] = Load_Texture2D("Game/Menus/GameSetup/Desc_" + option + "_" + names[n]);
			}
			// The gui starts on the first name's texture, the page that index 0 stands for.
			list_gui = Create_Gui(null, "Game/Menus/GameSetup/Desc_" + option + "_" + names[0], 0, 0);
			list_gui.PopOut_Timer.Set_Limit(TimeSpan.FromSeconds(0.2f));
			list_gui.PopIn_Timer.Set_Limit(TimeSpan.FromSeconds(0.4f));
			Frame pages_frame = new Frame();
			pages_frame.Add_Frame(list_gui.General_Frame);
			GuiAction pages = new GuiAction(Settings, this, pages_frame);
			// Puts the pages 120 below the description they are added under.
			pages.General_Frame.Pos = new Vector3(0, 120, 0);
			selection.Add_Content(pages);
			return pages;
		}

		public override void Update() {
			base.Update();
		}

		public override void Enter() {
			// Only the first call activates the layer and starts the 2 s wait before the first
			// step.
			if (Init) {
				Scene_Layer.IsActive = true;
				Scene_Timer.Play();
				Init = false;
			}
			// Worked sequence: at 2 s the column slides in, at 2.5 s the star pops, at 3 s the
			// icons and descriptions, at 3.5 s the headers, at 4 s the help, and at 4.5 s the menu
			// counts as entered. Each check compares against the held time, so each step fires
			// once.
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
			// These are advanced every frame so each animation runs on after the step that started
			// it.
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

		/// <summary>
		/// Slots pop in and out as match makers sign in and out; left and right change the current
		/// option (Y buys on the Buy entry) while the trial notice is away; the page swap and the
		/// trial notice run every frame.
		/// </summary>
		public override void Run() {
			// Only clears Init; Run's per-frame work does not depend on it.
			if (Init) {
				Init = false;
			}
			for (int n = 0; n < 4; n++) {
				// A filled Out slot takes the match maker's name before popping in, so the name
				// shows during the pop.
				if (SignIn_State[n] == SignInState.Out && Match_Makers[n].Player_Info != null) {
					MatchMaker_Text[n].Set_Text(Match_Makers[n].Name);
					MatchMaker_Spot[n].PopIn_Timer.Play();
					SignIn_State[n] = SignInState.PoppingIn;
				}
				// Signing out only starts the pop-out, and the spot is reported Out only after it
				// has fully popped out.
				if (SignIn_State[n] == SignInState.In && Match_Makers[n].Player_Info == null) {
					MatchMaker_Spot[n].PopOut_Timer.Play();
					SignIn_State[n] = SignInState.PoppingOut;
				}
				// An empty slot's spot stays hidden until its pop-in timer is played.
				if (SignIn_State[n] == SignInState.PoppingOut) {
					MatchMaker_Spot[n].Pop_Out();
					if (MatchMaker_Spot[n].PoppedOut) {
						SignIn_State[n] = SignInState.Out;
					}
				}
				else {
					// Every state but PoppingOut calls Pop_In. An In slot stays shown and an Out
					// slot stays hidden until its timer plays.
					MatchMaker_Spot[n].Pop_In();
					if (SignIn_State[n] == SignInState.PoppingIn && MatchMaker_Spot[n].PoppedIn) {
						SignIn_State[n] = SignInState.In;
					}
				}
			}
			// While the notice is on screen, left, right and Y do nothing.
			if (TrialNotice_State == TrialNoticeState.Out) {
				switch (GameSetup_Selector.Selection_List.CurrentSelection) {
					case 0:
						Change_AirTime();
						break;
					case 1:
						Change_Contestant();
						break;
					case 2:
						Change_MatchLevel();
						break;
					case 3:
						Change_Rated();
						break;
					case 4:
						Purchase_Game();
						break;
				}
			}
			// The page swap and the notice advance every frame, even while option input is
			// blocked.
			Update_Info();
			Show_TrialNotice();
			base.Run();
		}

		public override void Exit() {
			if (Init) {
				Init = false;
			}
			Exited = true;
			base.Exit();
		}

		public override void Controller_Input() {
			if (TrialNotice_State == TrialNoticeState.Out) {
				Controller start = Controller_Manager.Pressed_Start();
				// Start on any controller adds that player to the manager, which is the list the
				// sign-in loop below scans.
				if (start != null) {
					Player_Manager.Add_Player(start);
				}
				bool Add_or_Remove_MatchMaker = true;
				foreach (SignInState state in SignIn_State) {
					if (state == SignInState.PoppingOut || state == SignInState.PoppingIn) {
						Add_or_Remove_MatchMaker = false;
					}
				}
				// Sign-ins and sign-outs wait until no slot is mid-animation, so a slot's state
				// never changes during its pop.
				if (Add_or_Remove_MatchMaker) {
					foreach (Player player in Player_Manager.Players) {
						if (SignIn_DelayTimer[(int)player.Controller.Index].Get_Time() == TimeSpan.FromSeconds(0)) {
							if (player.Controller.Start_Down()) {
								// Unrated shows let any controller fill slots; rated ones let a
								// controller sign in only with a profile and no slot yet.
								if ((MainGameScene.Game_Show.Rated == GameShow.RatedState.No) ||
									(MainGameScene.Game_Show.Rated == GameShow.RatedState.Yes && Controller_MatchMaker_Amount[(int)player.Controller.Index] == 0 && player.Profile != null)) {
									// Takes the lowest empty slot below Allowed_MatchMakers. If
									// none is free, nothing is added, but the lockout still
									// starts.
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
								// Scans from the last slot, so a controller in slots 0 and 2 loses
								// slot 2 on its first X and slot 0 on its second.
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

				// Moving between entries is not gated by Delay_Timer.
				if (Controller_in_Use.DPadUp_Down() || Controller_in_Use.LeftThumbstickUp_Down()) {
					GameSetup_Selector.Move_Minus();
				}
				if (Controller_in_Use.DPadDown_Down() || Controller_in_Use.LeftThumbstickDown_Down()) {
					GameSetup_Selector.Move_Plus();
				}
				if (Delay_Timer.Get_Time() == TimeSpan.FromSeconds(0)) {
					if (Controller_in_Use.A_Down()) {
						// Slot 0 must be filled to start. Sign-ins fill the lowest free slot, but
						// slot 0 can be empty again after a sign-out.
						if (Match_Makers[0].Player_Info != null) {
							if (Guide.IsTrialMode) {
								// In trial, only Morning, Shallow and unrated start the show; any
								// other choice brings in the trial notice.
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
					// StartGame stays as it is, so On_End_Of_Fade builds no show when going back
					// to the main menu.
					if (Controller_in_Use.B_Down()) {
						Fade_to_GameMode(GameScene.GameModes.Main);
						Delay_Timer.Play();
						Sound_Pop2.Play(Settings.EffectLevel);
					}
				}
			}
		}

		public bool Remove_MatchMaker(Player player, int n) {
			// Acts only on a fully In slot. Controller_Input calls it only for a slot whose
			// controller index matches the player's.
			if (Match_Makers[n].Player_Info != null && SignIn_State[n] == SignInState.In) {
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
			// Fills only an empty slot that has fully popped out, so Run sees the Out state with a
			// player and pops it in.
			if (Match_Makers[n].Player_Info == null && SignIn_State[n] == SignInState.Out) {
				Controller_MatchMaker_Amount[(int)player.Controller.Index]++;
				// The controller's first slot uses the player itself, and any later slot uses a
				// new Player on the same controller.
				if (Controller_MatchMaker_Amount[(int)player.Controller.Index] == 1) {
					// Add Player.
					Match_Makers[n] = new MatchMaker(player);
				}
				else {
					Match_Makers[n] = new MatchMaker(new Player(player.Controller));
				}
				// A slot without a profile gets a default name: slot index 2 becomes "Player 3".
				if (Match_Makers[n].Player_Info.Profile == null) {
					Match_Makers[n].Name = "Player " + (n + 1);
				}
				Controller_Indicator[n].Txtr = Controller_Indicator_List[(int)player.Controller.Index].Txtr;
				SignIn_DelayTimer[(int)player.Controller.Index].Play();
				return true;
			}
			return false;
		}

		/// <summary>
		/// Left steps the air time back and right steps it forward, wrapping between Morning and
		/// Evening at the ends. Each step updates the label, the page index and the shown page.
		/// </summary>
		public void Change_AirTime() {
			if (Delay_Timer.Get_Time() == TimeSpan.FromSeconds(0)) {
				if (Controller_in_Use.DPadLeft_Down() || Controller_in_Use.LeftThumbstickLeft_Down()) {
					// Stepping below the enum's lowest value gives a negative value, which the
					// check below wraps to Evening.
					MainGameScene.Game_Show.Air_Time--;
					if (MainGameScene.Game_Show.Air_Time < 0) {
						MainGameScene.Game_Show.Air_Time = GameShow.AirTime.Evening;
					}
					AirTime_Page = (int)MainGameScene.Game_Show.Air_Time;
					AirTime_Text.Set_Text("Air Time: " + MainGameScene.Game_Show.Air_Time);
					Change_Info_Page(AirTime_List, AirTime_List_Gui, AirTime_Page);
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
					Change_Info_Page(AirTime_List, AirTime_List_Gui, AirTime_Page);
					Delay_Timer.Play();
					Sound_Click2.Play(Settings.EffectLevel);
				}
			}
		}

		/// <summary>
		/// Works as Change_AirTime does, wrapping between Male and Female.
		/// </summary>
		public void Change_Contestant() {
			if (Delay_Timer.Get_Time() == TimeSpan.FromSeconds(0)) {
				if (Controller_in_Use.DPadLeft_Down() || Controller_in_Use.LeftThumbstickLeft_Down()) {
					MainGameScene.Game_Show.Contestant_Gender--;
					if (MainGameScene.Game_Show.Contestant_Gender < 0) {
						MainGameScene.Game_Show.Contestant_Gender = GameShow.ContestantGender.Female;
					}
					Contestant_Page = (int)MainGameScene.Game_Show.Contestant_Gender;
					Contestant_Text.Set_Text("Contestant: " + MainGameScene.Game_Show.Contestant_Gender);
					Change_Info_Page(Contestant_List, Contestant_List_Gui, Contestant_Page);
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
					Change_Info_Page(Contestant_List, Contestant_List_Gui, Contestant_Page);
					Delay_Timer.Play();
					Sound_Click2.Play(Settings.EffectLevel);
				}
			}
		}

		/// <summary>
		/// Works as Change_AirTime does, wrapping between Shallow and Deep.
		/// </summary>
		public void Change_MatchLevel() {
			if (Delay_Timer.Get_Time() == TimeSpan.FromSeconds(0)) {
				if (Controller_in_Use.DPadLeft_Down() || Controller_in_Use.LeftThumbstickLeft_Down()) {
					MainGameScene.Game_Show.Match_Level--;
					if (MainGameScene.Game_Show.Match_Level < 0) {
						MainGameScene.Game_Show.Match_Level = GameShow.MatchLevel.Deep;
					}
					MatchLevel_Page = (int)MainGameScene.Game_Show.Match_Level;
					MatchLevel_Text.Set_Text("Match Level: " + MainGameScene.Game_Show.Match_Level);
					Change_Info_Page(MatchLevel_List, MatchLevel_List_Gui, MatchLevel_Page);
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
					Change_Info_Page(MatchLevel_List, MatchLevel_List_Gui, MatchLevel_Page);
					Delay_Timer.Play();
					Sound_Click2.Play(Settings.EffectLevel);
				}
			}
		}

		/// <summary>
		/// Works as Change_AirTime does, wrapping between No and Yes.
		/// </summary>
		public void Change_Rated() {
			if (Delay_Timer.Get_Time() == TimeSpan.FromSeconds(0)) {
				if (Controller_in_Use.DPadLeft_Down() || Controller_in_Use.LeftThumbstickLeft_Down()) {
					MainGameScene.Game_Show.Rated--;
					if (MainGameScene.Game_Show.Rated < 0) {
						MainGameScene.Game_Show.Rated = GameShow.RatedState.Yes;
					}
					Rated_Page = (int)MainGameScene.Game_Show.Rated;
					Rated_Text.Set_Text("Rated: " + MainGameScene.Game_Show.Rated);
					Change_Info_Page(Rated_List, Rated_List_Gui, Rated_Page);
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
					Change_Info_Page(Rated_List, Rated_List_Gui, Rated_Page);
					Delay_Timer.Play();
					Sound_Click2.Play(Settings.EffectLevel);
				}
			}
		}

		/// <summary>
		/// Y is read only while the Buy entry is current, since Run calls this only for selection
		/// 4.
		/// </summary>
		public void Purchase_Game() {
			if (Delay_Timer.Get_Time() == TimeSpan.FromSeconds(0)) {
				if (Controller_in_Use.Y_Down()) {
					MainGameScene.Purchase_Game();
					Delay_Timer.Play();
					Sound_Pop1.Play(Settings.EffectLevel);
				}
			}
		}

		/// <summary>
		/// Puts the chosen options (the pages shown for them) into the show before Set_GameShow
		/// builds it.
		/// </summary>
		public void Setup_GameShow() {
			// A page that no Change_* call has set is still 0, so that option becomes the enum
			// value with int value 0.
			MainGameScene.Game_Show.Air_Time = (GameShow.AirTime)AirTime_Page;
			MainGameScene.Game_Show.Contestant_Gender = (GameShow.ContestantGender)Contestant_Page;
			MainGameScene.Game_Show.Match_Level = (GameShow.MatchLevel)MatchLevel_Page;
			MainGameScene.Game_Show.Rated = (GameShow.RatedState)Rated_Page;
		}

		public void Change_Info_Page(Texture2D[] list, GuiAction list_gui, int page) {
			// Points Update_Info at the changed option's pages, then starts a two-phase swap that
			// Update_Info runs: 0.2 s popping out, then 0.6 s popping in.
			Info_List = list;
			Info_List_Gui = list_gui;
			Info_Page = page;
			// The old page starts popping out now; at 0.2 s Update_Info swaps in the new texture.
			Info_List_Gui.PopOut_Timer.Play();
			Info_Timer.Set_Limit(TimeSpan.FromSeconds(0.2f));
			Info_Timer.Play();
		}

		public void Update_Info() {
			// A time at or below 0.2 s is the pop-out phase; an idle timer at zero also falls
			// here.
			if (Info_Timer.Get_Time() <= TimeSpan.FromSeconds(0.2f)) {
				Info_List_Gui.Pop_Out();
				// At 0.2 s, the pop-out is rewound, the new page's texture is set and the pop-in
				// starts. The limit moves to 0.6 s, leaving the 0.4 s that matches the page's
				// PopIn limit.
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
				// At 0.6 s, the timer returns to a zero limit and stops, idling until the next
				// Change_Info_Page.
				if (Info_Timer.Get_Time() == TimeSpan.FromSeconds(0.6f)) {
					Info_Timer.Set_Limit(TimeSpan.FromSeconds(0));
					Info_Timer.Stop();
				}
			}
		}

		public void Show_TrialNotice() {
			// Sets up the slide in from 1000 to the left once; the guard keeps it from restarting
			// on every MovingIn frame.
			if (!Showing_TrialNotice) {
				if (TrialNotice_State == TrialNoticeState.MovingIn) {
					TrialNotice.Img.IsActive = true;
					TrialNotice.MoveX_Start = -1000;
					TrialNotice.MoveX_Finish = 0;
					TrialNotice.Set_MoveIn();
					Showing_TrialNotice = true;
					// Rewinds the slide timer, which may still hold the end time of the last
					// slide, so the slide starts from the beginning.
					TrialNotice.MoveX_Timer.Set_Time(TimeSpan.FromSeconds(0));
					TrialNotice.MoveX_Timer.Play();
				}
			}
			// This check runs before the block below sets In, so by the first frame it reads the
			// notice timer, that timer has been started.
			if (TrialNotice_State == TrialNoticeState.In) {
				if (TrialNotice_Timer.Get_Time() == TimeSpan.FromSeconds(0)) {
					TrialNotice.MoveX_Start = 0;
					TrialNotice.MoveX_Finish = 1000;
					TrialNotice.Set_MoveOut();
					TrialNotice_State = TrialNoticeState.MovingOut;
					TrialNotice.MoveX_Timer.Play();
				}
			}
			// A slide is done when its timer reaches its 0.5 s limit. Arriving in starts the 2 s
			// stay, and leaving hides the notice and lets input back in.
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
				// At 0.05 per frame, the overlay reaches its 0.75 cap after 15 frames of moving
				// in.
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
			// Runs only after the fade that A started: the chosen pages go into the show, which is
			// then built from all four slots, empty ones included.
			if (StartGame) {
				Setup_GameShow();
				MainGameScene.Game_Show.Set_GameShow(MainGameScene, Match_Makers);
				// The candidate lists show these pictures.
				MainGameScene.Game_Show.Take_All_Candidates_Picture(Scene_Manager.Graphics_2D);
			}
			base.On_End_Of_Fade();
		}

		public override void Trial_Mode() {
			// Acts only once the game is no longer a trial: the Buy entry reads "Bought", four
			// slots open and the covers come off the locked pages.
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
