/*
 * Closes a round: pops in "Round N" and "End" with a host line and slides in an info panel. The
 * panel either collects each match maker's Yes/No vote on making a match now or, on the last
 * round, says the show is over. Controller_Input records votes and bounces each voter's column,
 * and Run counts the bounced columns. Once every column has bounced and the host is quiet, Run has
 * the host react to the votes and later switches to Pause. Exit slides the panel out, pops the
 * titles away, picks Current_MatchMaker and fades to match-up, match making, or the next round's
 * start. Scene_Timer, held at each limit, sequences the stages within each phase, and
 * Controller_Delay spaces out each pad's input.
 */
using System;
using Microsoft.Xna.Framework;
using GameFrame;
using GameFrame.Nodes;
using GameFrame.Nodes.Elements;
using ThePerfectMatch.Scenes;
using ThePerfectMatch.Objects;
using Tool = GameFrame.Tool;

namespace ThePerfectMatch.Menus
{
	class RoundEndMenu : Menu
	{
		// GUI
		private GuiAction
			Round,
			Help,
			End,
			Info;
		/// <summary>
		/// One vote icon per active match maker, in the same order as Active_MatchMakers, so
		/// Controller_Input can reach a maker's icon by the maker's position.
		/// </summary>
		private GuiAction[]
			MakeMatchData;

		private Text
			Round_Text,
			End_Text,
			MakeMatch_Text;

		private Text[]
			MakeMatchData_Text;

		private Frame
			Info_Frame = new Frame(),
			MakeMatch_Frame = new Frame();

		private Text
			Shows_Over;

		/// <summary>
		/// Controller_Indicator is filled by column position in Load, one pad icon above each match
		/// maker's vote.
		/// </summary>
		private Image[]
			Controller_Indicator = new Image[4],
			Controller_Indicator_List = new Image[4];

		/// <summary>
		/// Indexed by (int)controller.Index in Controller_Input, one timer per pad.
		/// </summary>
		private Timer[]
			Controller_Delay = new Timer[4];

		// Other
		private int
			Decided;

		private Timer
			Scene_Timer;

		/// <summary>
		/// True when the current round equals the total round count; it decides which panel is
		/// shown and whether votes are taken.
		/// </summary>
		private bool
			LastRound;

		//-----------------------------------------------------------------------

		public RoundEndMenu
		( 
			SceneManager scene_manager, 
			string name 
		)
		:base
		(
			scene_manager, 
			name 
		)
		{ }

		/// <summary>
		/// Round and end pop in at the top, the help at the bottom; the info panel waits off screen
		/// to the left with the vote (one unknown icon per match maker, with its pad and name) or,
		/// on the last round, the show-over text. On the last round nobody votes: every match
		/// maker counts as a Yes voter, as a vote would make them.
		/// </summary>
		public override void Load()
		{
			base.Load();

			GameShow game_show = MainGameScene.Game_Show;
			LastRound = game_show.Get_CurrentRound() == game_show.Get_TotalRounds();
			if( LastRound )
			{
				foreach( MatchMaker match_maker in game_show.Active_MatchMakers )
				{
					match_maker.MakeMatch = MatchMaker.MakeMatchState.Yes;
					game_show.UnDecided_MatchMakers.Add( match_maker );
				}
			}

			Round_Text = Create_Text( "Round " + game_show.Get_CurrentRound() );
			Round_Text.Body.Pos = new Vector3( -66.0f, -16.0f, 0.0f );
			Round = new GuiAction( Settings, this, Scene_Layer, Round_Text.Body );
			Round.General_Frame.Pos = new Vector3( 640.0f, 120.0f, 0.0f );

			End_Text = Create_Text( "End" );
			End_Text.Body.Pos = new Vector3( -28.0f, -16.0f, 0.0f );
			End = new GuiAction( Settings, this, Scene_Layer, End_Text.Body );
			End.General_Frame.Pos = new Vector3( 640.0f, 170.0f, 0.0f );

			Help = Create_Gui( Scene_Layer, "Game/Menus/Help_RoundEnd", 640.0f, 660.0f );

			// One column per match maker, in Active_MatchMakers order as Controller_Input expects.
			MakeMatch_Text = Create_Text( "Make a match now?" );
			MakeMatch_Text.Body.Pos = new Vector3( -161.0f, -160.0f, 0.0f );
			MakeMatch_Frame.Add_Frame( MakeMatch_Text.Body );
			MakeMatchData = new GuiAction[ game_show.Active_MatchMakers.Count ];
			MakeMatchData_Text = new Text[ MakeMatchData.Length ];
			for( int num = 0; num < MakeMatchData.Length; num++ )
			{
				MatchMaker match_maker = game_show.Active_MatchMakers[ num ];
				// Columns are 250 apart and centred on the panel: with three match makers x is
				// -250, 0 and 250; with two it is -125 and 125.
				float x = 250.0f * num - 125.0f * ( MakeMatchData.Length - 1 );

				Controller_Indicator[ num ] = new Image( Load_Texture2D( 
					"Game/Menus/GameSetup/Con_" + ( (int)match_maker.Player_Info.Controller.Index + 1 ) ) );
				Controller_Indicator[ num ].Pos_Cntr = Controller_Indicator[ num ].Scl_Cntr = new Vector3( 0.5f, 0.5f, 0.0f );
				Controller_Indicator[ num ].Pos = new Vector3( x, -70.0f, 0.0f );
				Controller_Indicator[ num ].Scl = new Vector3( 0.5f, 0.5f, 1.0f );
				MakeMatch_Frame.Add_Image( Controller_Indicator[ num ] );

				// The icon is parented into MakeMatch_Frame, so it moves with the Info panel
				// rather than on its own.
				MakeMatchData[ num ] = Create_Gui( null, "Game/Menus/Answer_Unknown", x, 30.0f );
				MakeMatchData[ num ].Bounce_Timer.Set_Limit( TimeSpan.FromSeconds( 0.5 ) );
				MakeMatch_Frame.Add_Frame( MakeMatchData[ num ].General_Frame );

				MakeMatchData_Text[ num ] = Create_Text( match_maker.Name );
				// Centred under the column by 9.5 per character: a five-letter name at x 0 starts
				// at -47.5.
				MakeMatchData_Text[ num ].Body.Pos = new Vector3( x - 9.5f * match_maker.Name.Length, 110.0f, 0.0f );
				MakeMatch_Frame.Add_Frame( MakeMatchData_Text[ num ].Body );
			}

			Shows_Over = Create_Text( "The show is over!/Time to make a match" );
			Shows_Over.Body.Pos = new Vector3( -190.0f, -40.0f, 0.0f );

			// Enter shows one of the two.
			MakeMatch_Frame.IsActive = false;
			Shows_Over.Body.IsActive = false;
			Info_Frame.Add_Frame( MakeMatch_Frame );
			Info_Frame.Add_Frame( Shows_Over.Body );
			// Info wraps both the vote frame and the show-over text, so either one slides in with
			// a single MoveX animation from -1000 to 0.
			Info = new GuiAction( Settings, this, Scene_Layer, Info_Frame );
			Info.General_Frame.Pos = new Vector3( 640.0f, 400.0f, 0.0f );
			Info.MoveX_Start = -1000.0f;
			Info.MoveX_Finish = 0.0f;
			Info.MoveX_Timer.Set_Limit( TimeSpan.FromSeconds( 0.75 ) );

			foreach( GuiAction panel in new GuiAction[] { Round, End, Help, Info } )
			{
				panel.PopIn_Timer.Set_Limit( TimeSpan.FromSeconds( 0.5 ) );
				panel.PopOut_Timer.Set_Limit( TimeSpan.FromSeconds( 0.5 ) );
			}

			// Each pad waits this long after its vote, then goes back to zero.
			for( int num = 0; num < Controller_Delay.Length; num++ )
			{
				Controller_Delay[ num ] = new Timer( Time_Manager );
				Controller_Delay[ num ].Set_Limit( TimeSpan.FromSeconds( 0.5 ) );
				Controller_Delay[ num ].OnLimitReach = LimitAction.No_Action;
			}

			Scene_Timer = new Timer( Time_Manager );
			// Enter waits 1.75 s before the first title piece appears.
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

			// Timeline: at 1.75 s the host speaks and Round pops in, at 2.0 s End pops in, at 2.5
			// s Help pops in and the panel slides in, and once the time reaches 3.0 s and the host
			// is quiet, entry is done.
			if( Scene_Timer.Get_Time() == TimeSpan.FromSeconds( 1.75 ) )
			{
				if( LastRound )
				{
					Host_Cue.Set_Random_SpokeLast();
					Host_Cue.Say_Next
					( 
						this, 
						Settings.VoiceLevel,
						HostScript.Line.EndOfLastRound
					);

					// On the last round nobody votes, so the help prompt is hidden, although its
					// pop-in still plays.
					Help.Img.IsActive = false;
				}
				
				else
				{
					Host_Cue.Set_Random_SpokeLast();
					Host_Cue.Say_Next
					( 
						this, 
						Settings.VoiceLevel,
						HostScript.Line.EndOfRound 
					);
				}

				Round.PopIn_Timer.Play();

				Scene_Timer.Set_Limit( TimeSpan.FromSeconds( 2.0 ) );
				Scene_Timer.Resume();
			}

			if( Scene_Timer.Get_Time() == TimeSpan.FromSeconds( 2.0 ) )
			{
				End.PopIn_Timer.Play();

				Scene_Timer.Set_Limit( TimeSpan.FromSeconds( 2.5 ) );
				Scene_Timer.Resume();
			}

			if( Scene_Timer.Get_Time() == TimeSpan.FromSeconds( 2.5 ))
			{
				Help.PopIn_Timer.Play();

				if( !LastRound )
					MakeMatch_Frame.IsActive = true;
					
				
				else
					Shows_Over.Body.IsActive = true;

				Info.MoveX_Timer.Play();

				Scene_Timer.Set_Limit( TimeSpan.FromSeconds( 3.0 ) );
				Scene_Timer.Resume();
			}

			Round.Pop_In();
			End.Pop_In();
			Help.Pop_In();
			
			Info.Move_X();

			if( 
				Scene_Timer.Get_Time() == TimeSpan.FromSeconds( 3.0 ) && 
				Host_Cue.Is_NotTalking() 
			)
				Entered = true;


			base.Enter();
		}

		public override void Run()
		{
			if( Init )
			{
				if( LastRound )
				{
					Host_Cue.Set_Random_SpokeLast();
					Host_Cue.Say_Next
					( 
						this, 
						Settings.VoiceLevel,
						HostScript.Line.LastRoundMatch 
					);
				}
				
				else
				{
					Host_Cue.Set_Random_SpokeLast();
					Host_Cue.Say_Next
					( 
						this, 
						Settings.VoiceLevel, 
						HostScript.Line.MakeMatch 
					);
				}

				// Run waits at least one second and for the host to finish before it goes on.
				Scene_Timer.Set_Limit( TimeSpan.FromSeconds( 1.0 ) );
				Scene_Timer.Play();

				Init = false;
			}

			if( LastRound )
			{
				// Every frame re-marks each match maker as Yes on the last round.
				foreach( MatchMaker match_maker in 
						 MainGameScene.Game_Show.Active_MatchMakers )
					match_maker.MakeMatch = MatchMaker.MakeMatchState.Yes;


				if( 
					Scene_Timer.Get_Time() == TimeSpan.FromSeconds( 1.0 ) && 
					Host_Cue.Is_NotTalking()
				)
				{
					Switch_to_GameMode( GameScene.GameModes.MakeMatch );
				}
			}
			
			else
			{
				// Rebuilding the count from zero each frame keeps Decided equal to the number of
				// icons currently marked as bounced.
				Decided = 0;
				foreach( GuiAction yes_no in MakeMatchData )
				{
					yes_no.Bounce();

					if( yes_no.Bounced )
					{
						// A bounced icon is recoloured every frame, so a column stays tinted once
						// its vote is in.
						yes_no.Img.Color.r = 1.0f;
						yes_no.Img.Color.g = Tool.GetPercent( 240.0f, 255.0f );
						yes_no.Img.Color.b = 0.0f;
					}
						

					if( yes_no.Bounced )
						Decided++;
				}
				
				//Condense
				if(
					Scene_Timer.Get_Time() == TimeSpan.FromSeconds( 1.0 ) && 
					Decided == MakeMatchData.Length &&
					Host_Cue.Is_NotTalking()
				)
				{
					// A single Yes is enough for the host to announce that a match will be made.
					bool anyone_voted_yes = false;
					foreach( MatchMaker match_maker in 
							 MainGameScene.Game_Show.Active_MatchMakers )
					{
						if( match_maker.MakeMatch == 
							MatchMaker.MakeMatchState.Yes )
						{
							anyone_voted_yes = true;
							break;
						}
					}


					if( anyone_voted_yes )
					{
						Host_Cue.Set_Random_SpokeLast();
						Host_Cue.Say_Next
						( 
							this, 
							Settings.VoiceLevel,
							HostScript.Line.DoMakeMatch 
						);
					}
						
					else
					{
						Host_Cue.Set_Random_SpokeLast();
						Host_Cue.Say_Next
						( 
							this, 
							Settings.VoiceLevel,
							HostScript.Line.DontMakeMatch 
						);
					}

					Scene_Timer.Set_Limit( TimeSpan.FromSeconds( 3.0 ) );
					Scene_Timer.Resume();
				}

				// Two seconds after the host's reaction starts, the game moves on to Pause.
				if( Scene_Timer.Get_Time() == TimeSpan.FromSeconds( 3.0 ) )
					Switch_to_GameMode( GameScene.GameModes.Pause );



				// Info's pop animations only run once their timers have left zero.
				if( Info.PopIn_Timer.Get_Time() != TimeSpan.FromSeconds( 0.0 ) )
					Info.Pop_In();

				if( Info.PopOut_Timer.Get_Time() != TimeSpan.FromSeconds( 0.0 ) )
					Info.Pop_Out();
			}


			base.Run();
		}

		public override void Exit()
		{
			if( Init )
			{
				// The panel leaves to the right, from 0 to 1000, over the 0.75 s set in Load.
				Info.Set_MoveOut();
				Info.MoveX_Start = 0.0f;
				Info.MoveX_Finish = 1000.0f;
				Info.MoveX_Timer.Play();

				Scene_Timer.Set_Limit( TimeSpan.FromSeconds( 1.0 ) );
				Scene_Timer.Play();

				Init = false;
			}

			// At 1.0 s Help and Round pop out, at 1.25 s End pops out, and at 1.75 s the next mode
			// is chosen.
			if( Scene_Timer.Get_Time() == TimeSpan.FromSeconds( 1.0 ) )
			{
				Help.PopOut_Timer.Play();
				Round.PopOut_Timer.Play();

				Scene_Timer.Set_Limit( TimeSpan.FromSeconds( 1.25 ) );
				Scene_Timer.Resume();
			}

			if( Scene_Timer.Get_Time() == TimeSpan.FromSeconds( 1.25 ) )
			{
				End.PopOut_Timer.Play();
				
				Scene_Timer.Set_Limit( TimeSpan.FromSeconds( 1.75 ) );
				Scene_Timer.Resume();
			}

			Round.Pop_Out();
			End.Pop_Out();
			Help.Pop_Out();

			Info.Move_X();

			// The Exited check and the raised limit below make sure the fade is requested only
			// once.
			if( 
				Scene_Timer.Get_Time() == TimeSpan.FromSeconds( 1.75 ) &&
				!Exited 
			)
			{
				// The first Yes voter without a match makes the first match, as MakeMatchMenu.Exit
				// picks the next (none when nobody voted Yes).
				MainGameScene.Game_Show.Current_MatchMaker = MainGameScene.Game_Show.Active_MatchMakers.Find( 
					match_maker => match_maker.MakeMatch == MatchMaker.MakeMatchState.Yes && !match_maker.MatchMade );

				//If last round is active, start makematch
				if( LastRound )
				{
					// With more than one match maker play goes through the match-up screen first;
					// a single match maker goes straight to making the match.
					if( MainGameScene.Game_Show.Active_MatchMakers.Count > 1 )
						Fade_to_GameMode( GameScene.GameModes.MatchUpStart );
					
					else
						Fade_to_GameMode( GameScene.GameModes.MakeMatch );
				}
				
				else
				{
					bool anyone_voted_yes = false;
					foreach( MatchMaker match_maker in 
							 MainGameScene.Game_Show.Active_MatchMakers )
					{
						if( match_maker.MakeMatch == 
							MatchMaker.MakeMatchState.Yes )
						{
							anyone_voted_yes = true;
							break;
						}
					}


					if( anyone_voted_yes )
					{
						if( MainGameScene.Game_Show.Active_MatchMakers.Count > 1 )
							Fade_to_GameMode( GameScene.GameModes.MatchUpStart );
						
						else
							Fade_to_GameMode( GameScene.GameModes.MakeMatch );
					}

					//If Matchmakers dont want make match, change the round and go back to RoundStart
					else 
					{
						// The round counter advances before RoundStart is loaded; its Load resets
						// every match maker's vote and turn for the new round.
						MainGameScene.Game_Show.Increment_Round();
						Fade_to_GameMode( GameScene.GameModes.RoundStart );
					}
				}


				// Moves the timer past 1.75 s so the block above cannot repeat.
				Scene_Timer.Set_Limit( TimeSpan.FromSeconds( 2.0 ) );
				Scene_Timer.Resume();
			}

			base.Exit();
		}

		public override void Controller_Input()
		{
			// Votes are only taken on rounds before the last; on the last round Run sets every
			// vote itself.
			if( !LastRound )
			{
				int num;
				// Each pad is checked against every match maker. A vote counts only from the
				// maker's own pad, when that pad's delay is at zero and the maker is still
				// NotSure, so each maker votes once.
				foreach( Controller controller in Controller_Manager.Controllers )
				{
					num = 0;
					foreach( MatchMaker match_maker in 
							 MainGameScene.Game_Show.Active_MatchMakers )
					{
						if( 
							match_maker.Player_Info.Controller.Index ==
							controller.Index && 
							Controller_Delay[ (int)controller.Index ].Get_Time() == 
							TimeSpan.FromSeconds( 0 ) &&
							match_maker.MakeMatch == 
							MatchMaker.MakeMatchState.NotSure 
						)
						{
							//Input NO
							if( match_maker.Player_Info.Controller.B_Down() )
							{
								// A No changes nothing but the state, the icon bounce and the pad
								// delay.
								match_maker.MakeMatch =
									MatchMaker.MakeMatchState.No;
								MakeMatchData[ num ].Bounce_Timer.Play();
								Controller_Delay[ (int)controller.Index ].Play();
								Sound_Pop1.Play( Settings.EffectLevel );
								break;
							}

							//Input Yes
							else if( match_maker.Player_Info.Controller.A_Down() )
							{
								match_maker.MakeMatch =
									MatchMaker.MakeMatchState.Yes;
								// Yes voters are also added to UnDecided_MatchMakers, which
								// RoundStartMenu's Load clears at the start of each round.
								MainGameScene.Game_Show.UnDecided_MatchMakers.Add( 
									match_maker );
								MakeMatchData[ num ].Bounce_Timer.Play();
								Controller_Delay[ (int)controller.Index ].Play();
								Sound_Pop1.Play( Settings.EffectLevel );
								// The break stops the scan once this pad's vote is taken. num is
								// only advanced for makers that were passed over, so it stays
								// equal to the position in Active_MatchMakers.
								break;
							}
						}

						num++;
					}
				}
			}
		}
	}
}
