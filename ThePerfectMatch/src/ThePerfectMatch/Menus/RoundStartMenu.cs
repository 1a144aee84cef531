/*
 * Opens each round by popping in "Round N" and "Start". Run then slides in a panel showing the
 * match pot, pops it out and back in with the updated pot, and slides it away. It then brings the
 * panel back with each match maker's points, updates those the same way, and slides it out before
 * switching to TurnStart. Exit pops the titles out and fades onward. Scene_Timer, held at each
 * limit, sequences every stage, so Update_MatchPot and Update_MatchPoints each change the game
 * show's totals once per Run. Controller_Input does nothing, so this screen cannot be skipped.
 */
using System;
using Microsoft.Xna.Framework;
using GameFrame;
using GameFrame.Nodes;
using GameFrame.Nodes.Elements;
using ThePerfectMatch.Scenes;
using ThePerfectMatch.Objects;
using ThePerfectMatch;

namespace ThePerfectMatch.Menus
{
	class RoundStartMenu : Menu
	{
		// GUI
		private GuiAction
			Round,
			Start,
			Info;
			
		private Text
			Round_Text,
			Start_Text,
			MatchPot_Text,
			MatchPotData_Text,
			MatchPoints_Text;

		/// <summary>
		/// One row per active match maker, in Active_MatchMakers order; Update_MatchPoints rewrites
		/// them in that same order.
		/// </summary>
		private Text[]
			MatchPointsData_Text;

		private Frame
			Info_Frame = new Frame(),
			MatchPot_Frame = new Frame(),
			MatchPoints_Frame = new Frame();

		// Other
		private Timer
			Scene_Timer;

		//-----------------------------------------------------------------------
		
		public RoundStartMenu
		(
			SceneManager scene_manager,
			string name
		)
		: base
		(
			scene_manager,
			name
		)
		{ }

		/// <summary>
		/// A round start screen is made once per round, so the round's turns and votes are
		/// cleared here and the first match maker takes the pad (with one match maker play goes
		/// straight to candidate select). The round title and start pop in at the top; the info
		/// panel below shows the pot, then the points, and waits off screen to the left.
		/// </summary>
		public override void Load()
		{
			base.Load();

			GameShow game_show = MainGameScene.Game_Show;
			foreach( MatchMaker match_maker in game_show.Active_MatchMakers )
			{
				match_maker.TakenTurn = false;
				match_maker.MakeMatch = MatchMaker.MakeMatchState.NotSure;
			}
			game_show.UnDecided_MatchMakers.Clear();
			// The first active match maker starts the round, and their player gets control.
			game_show.Current_MatchMaker = game_show.Active_MatchMakers[ 0 ];
			MainGameScene.Player_in_Control = game_show.Current_MatchMaker.Player_Info;

			Round_Text = Create_Text( "Round " + game_show.Get_CurrentRound() );
			Round_Text.Body.Pos = new Vector3( -66.0f, -16.0f, 0.0f );
			Round = new GuiAction( Settings, this, Scene_Layer, Round_Text.Body );
			Round.General_Frame.Pos = new Vector3( 640.0f, 120.0f, 0.0f );

			Start_Text = Create_Text( "Start" );
			Start_Text.Body.Pos = new Vector3( -47.0f, -16.0f, 0.0f );
			Start = new GuiAction( Settings, this, Scene_Layer, Start_Text.Body );
			Start.General_Frame.Pos = new Vector3( 640.0f, 170.0f, 0.0f );

			// The pot and points show the last round's values until the Run updates them.
			MatchPot_Text = Create_Text( "Match Pot" );
			MatchPot_Text.Body.Pos = new Vector3( -85.0f, -50.0f, 0.0f );
			MatchPotData_Text = Create_Text( "$" + game_show.Get_MatchPot() );
			MatchPotData_Text.Body.Pos = new Vector3( -40.0f, 0.0f, 0.0f );
			MatchPot_Frame.Add_Frame( MatchPot_Text.Body );
			MatchPot_Frame.Add_Frame( MatchPotData_Text.Body );

			MatchPoints_Text = Create_Text( "Match Points" );
			MatchPoints_Text.Body.Pos = new Vector3( -114.0f, -60.0f, 0.0f );
			MatchPoints_Frame.Add_Frame( MatchPoints_Text.Body );
			MatchPointsData_Text = new Text[ game_show.Active_MatchMakers.Count ];
			for( int num = 0; num < MatchPointsData_Text.Length; num++ )
			{
				MatchPointsData_Text[ num ] = Create_Text
				( 
					game_show.Active_MatchMakers[ num ].Name + 
					" : " + 
					game_show.Active_MatchMakers[ num ].MatchPoints 
				);
				// Rows are 40 apart: the first at y -10, the second at 30, the third at 70.
				MatchPointsData_Text[ num ].Body.Pos = new Vector3( -114.0f, -10.0f + 40.0f * num, 0.0f );
				MatchPoints_Frame.Add_Frame( MatchPointsData_Text[ num ].Body );
			}

			// Both panels start hidden. Run shows the pot first and swaps to the points later, so
			// only one is visible at a time.
			MatchPot_Frame.IsActive = false;
			MatchPoints_Frame.IsActive = false;
			Info_Frame.Add_Frame( MatchPot_Frame );
			Info_Frame.Add_Frame( MatchPoints_Frame );
			Info = new GuiAction( Settings, this, Scene_Layer, Info_Frame );
			Info.General_Frame.Pos = new Vector3( 640.0f, 380.0f, 0.0f );
			Info.MoveX_Start = -1000.0f;
			Info.MoveX_Finish = 0.0f;
			Info.MoveX_Timer.Set_Limit( TimeSpan.FromSeconds( 0.75 ) );

			foreach( GuiAction panel in new GuiAction[] { Round, Start, Info } )
			{
				panel.PopIn_Timer.Set_Limit( TimeSpan.FromSeconds( 0.5 ) );
				panel.PopOut_Timer.Set_Limit( TimeSpan.FromSeconds( 0.5 ) );
			}

			Scene_Timer = new Timer( Time_Manager );
			Scene_Timer.Set_Limit( TimeSpan.FromSeconds( 1.75 ) );
			Scene_Timer.OnLimitReach = LimitAction.Hold;
		}

		public override void Update() { base.Update(); }

		//-----------------------------------------------------------------------

		public override void Enter()
		{
			if( Init )
			{
				Scene_Layer.IsActive = true;

				Scene_Timer.Play();
				
				Init = false;
			}

			if( Scene_Timer.Get_Time() == TimeSpan.FromSeconds( 1.75 ) )
			{
				Round.PopIn_Timer.Play();
				
				Scene_Timer.Set_Limit( TimeSpan.FromSeconds( 2.0 ) );
				Scene_Timer.Resume();
			}

			if( Scene_Timer.Get_Time() == TimeSpan.FromSeconds( 2.0 ) )
			{
				Start.PopIn_Timer.Play();
				
				Scene_Timer.Set_Limit( TimeSpan.FromSeconds( 2.5 ) );
				Scene_Timer.Resume();
			}

			Round.Pop_In();
			Start.Pop_In();
			
			// Entry takes 2.5 s: Round pops at 1.75 s and Start at 2.0 s, each for 0.5 s.
			if( Scene_Timer.Get_Time() == TimeSpan.FromSeconds( 2.5 ) )
				Entered = true;


			base.Enter();
		}

		public override void Run()
		{
			if( Init )
			{
				// The host only speaks a start-of-round line from round 2 onward.
				if( MainGameScene.Game_Show.Get_CurrentRound() != 1 )
				{
					Host_Cue.Set_Random_SpokeLast();
					Host_Cue.Say_Next
					( 
						this, 
						Settings.VoiceLevel,
						HostScript.Line.StartOfRound 
					);
				}

				MatchPot_Frame.IsActive = true;
				// The pot slides in over 0.75 s and is shown until 2.0 s.
				Info.MoveX_Timer.Play();
				
				Scene_Timer.Set_Limit( TimeSpan.FromSeconds( 2.0 ) );
				Scene_Timer.Play();

				Init = false;
			}

			if( Scene_Timer.Get_Time() == TimeSpan.FromSeconds( 2.0 ) )
			{
				Info.PopOut_Timer.Play();

				Scene_Timer.Set_Limit( TimeSpan.FromSeconds( 2.5 ) );
				Scene_Timer.Resume();
			}

			// The pop-out started at 2.0 s takes its full 0.5 s, so the new pot value is set while
			// the panel is hidden and it then pops back in.
			if( Scene_Timer.Get_Time() == TimeSpan.FromSeconds( 2.5 ) )
			{
				Update_MatchPot();
				// Stopping the pop-out before the pop-in keeps the per-frame Pop_Out call below
				// from running alongside Pop_In.
				Info.PopOut_Timer.Stop();
				Info.PopIn_Timer.Play();

				Scene_Timer.Set_Limit( TimeSpan.FromSeconds( 4.5 ) );
				Scene_Timer.Resume();
			}
			
			// The slide-out from 4.5 s takes the 0.75 s set in Load, ending at 5.25 s, when the
			// points panel starts sliding in from the left.
			if( Scene_Timer.Get_Time() == TimeSpan.FromSeconds( 4.5 ) )
			{
				Info.Set_MoveOut();
				Info.MoveX_Start = 0.0f;
				Info.MoveX_Finish = 1000.0f;
				Info.MoveX_Timer.Play();

				Scene_Timer.Set_Limit( TimeSpan.FromSeconds( 5.25 ) );
				Scene_Timer.Resume();
			}

			if( Scene_Timer.Get_Time() == TimeSpan.FromSeconds( 5.25 ) )
			{
				Info.Set_MoveIn();
				Info.MoveX_Start = -1000.0f;
				Info.MoveX_Finish = 0.0f;
				// The pot panel is swapped for the points panel while Info is off screen.
				MatchPot_Frame.IsActive = false;
				MatchPoints_Frame.IsActive = true;
				Info.MoveX_Timer.Play();

				Scene_Timer.Set_Limit( TimeSpan.FromSeconds( 7.25 ) );
				Scene_Timer.Resume();
			}

			if( Scene_Timer.Get_Time() == TimeSpan.FromSeconds( 7.25 ) )
			{
				Info.PopOut_Timer.Play();

				Scene_Timer.Set_Limit( TimeSpan.FromSeconds( 7.75 ) );
				Scene_Timer.Resume();
			}
			
			// Same swap as the pot at 2.5 s: the points are added while the panel is popped out,
			// then shown again.
			if( Scene_Timer.Get_Time() == TimeSpan.FromSeconds( 7.75 ) )
			{
				Update_MatchPoints();
				Info.PopOut_Timer.Stop();
				Info.PopIn_Timer.Play();

				Scene_Timer.Set_Limit( TimeSpan.FromSeconds( 9.75 ) );
				Scene_Timer.Resume();
			}
			
			if( Scene_Timer.Get_Time() == TimeSpan.FromSeconds( 9.75 ) )
			{
				Info.Set_MoveOut();
				Info.MoveX_Start = 0.0f;
				Info.MoveX_Finish = 1000.0f;
				Info.MoveX_Timer.Play();

				Scene_Timer.Set_Limit( TimeSpan.FromSeconds( 10.75 ) );
				Scene_Timer.Resume();
			}
			
			// Called every frame so whichever slide was last started keeps advancing.
			Info.Move_X();

			if( Info.PopIn_Timer.Get_Time() != TimeSpan.FromSeconds( 0.0 ) )
				Info.Pop_In();

			if( Info.PopOut_Timer.Get_Time() != TimeSpan.FromSeconds( 0.0 ) )
				Info.Pop_Out();
			

			// Switches to TurnStart after the last slide-out, 10.75 s into Run.
			if( Scene_Timer.Get_Time() == TimeSpan.FromSeconds( 10.75 ) )
				Switch_to_GameMode( GameScene.GameModes.TurnStart );


			base.Run();
		}

		public override void Exit()
		{
			if( Init )
			{
				Round.PopOut_Timer.Play();

				Scene_Timer.Set_Limit( TimeSpan.FromSeconds( 0.25 ) );
				Scene_Timer.Play();

				Init = false;
			}

			// Round pops out first, and Start follows 0.25 s later.
			if( Scene_Timer.Get_Time() == TimeSpan.FromSeconds( 0.25 ) )
			{
				Start.PopOut_Timer.Play();
				
				Scene_Timer.Set_Limit( TimeSpan.FromSeconds( 0.75 ) );
				Scene_Timer.Resume();				
			}

			Round.Pop_Out();
			Start.Pop_Out();

			if( Scene_Timer.Get_Time() == TimeSpan.FromSeconds( 0.75 ) )
			{
				if( MainGameScene.Game_Show.Active_MatchMakers.Count > 1 )
					Fade_to_GameMode( GameScene.GameModes.TurnStart );

				else
					Fade_to_GameMode( GameScene.GameModes.CandidateSelect );


				// Moves the timer past 0.75 s so the fade is requested only once.
				Scene_Timer.Set_Limit( TimeSpan.FromSeconds( 2.0 ) );
				Scene_Timer.Resume();
			}

			base.Exit();
		}

		public override void Controller_Input() {}


		/// <summary>
		/// Round 1 fills the pot and later rounds deduct from it; the text is then refreshed from
		/// the game show's value.
		/// </summary>
		private void Update_MatchPot()
		{
			if( MainGameScene.Game_Show.Get_CurrentRound() == 1 )
				MainGameScene.Game_Show.Fill_MatchPot();
				
			else
				MainGameScene.Game_Show.Deduct_MatchPot();

			MatchPotData_Text.Set_Text
			( 
				"$" + MainGameScene.Game_Show.Get_MatchPot() 
			);
		}

		private void Update_MatchPoints()
		{
			// Points are added for every match maker first, and then each row is rebuilt from the
			// same list, in the order Load used.
			MainGameScene.Game_Show.Add_MatchPoints();

			for( int num = 0; num < MatchPointsData_Text.Length; num++ )
				MatchPointsData_Text[ num ].Set_Text
				( 
					MainGameScene.Game_Show.Active_MatchMakers[ num ].Name + 
					" : " + 
					MainGameScene.Game_Show.Active_MatchMakers[ num ].MatchPoints 
				);

		}
	}
}
