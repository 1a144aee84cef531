/*
 * Shows the show's contestant sliding in from the left, then their name rising from below and an
 * "Our Contestant" header popping in, plays the contestant's greeting, and slides everything back
 * out before fading to the show title. Load builds the widgets once. Enter, Run and Exit each do
 * their one-time setup while Init is true, then clear it. Scene_Timer holds at its limit, and each
 * stage checks that the time equals that limit, then raises the limit and resumes, so each stage
 * fires once and in order. Pressing A during Enter or Exit, or through Controller_Input, fades
 * straight to RoundStart. On_End_Of_Fade takes the contestant's parts back off this menu's layer.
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
	class ContestantIntroMenu : Menu
	{
		// GUI
		private GuiAction
			Header,
			Name;

		private Text
			Header_Text,
			Name_Text;
			
		private Image
			Help;

		/// <summary>
		/// Taken from the game show in Load; this menu only borrows its parts for its own layer,
		/// which On_End_Of_Fade undoes.
		/// </summary>
		private Participant
			Contestant;

		// Do not use Scene_Manager's Timer, messes with the actual game's Timers
		private Timer
			Scene_Timer;

		//-----------------------------------------------------------------------
		
		public ContestantIntroMenu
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
		/// The contestant waits off screen to the left; the header and name sit left of where the
		/// contestant stops, the name below the screen until it rises.
		/// </summary>
		public override void Load()
		{
			base.Load();

			// The contestant is shared game show state, so its parts must be removed from
			// Scene_Layer again (On_End_Of_Fade) or they would stay on this layer.
			Contestant = MainGameScene.Game_Show.Contestant;
			Contestant.Parts.Add_to_Layer( Scene_Layer );
			Contestant.Parts.General_Frame.Pos = new Vector3( 640.0f, 420.0f, 0.0f );
			Contestant.Parts.MoveX_Start = -1000.0f;

			Header_Text = Create_Text( "Our Contestant" );
			Header_Text.Body.Pos = new Vector3( -133.0f, -16.0f, 0.0f );
			Header = new GuiAction( Settings, this, Scene_Layer, Header_Text.Body );
			Header.General_Frame.Pos = new Vector3( 400.0f, 430.0f, 0.0f );
			Header.PopIn_Timer.Set_Limit( TimeSpan.FromSeconds( 0.5 ) );
			Header.PopOut_Timer.Set_Limit( TimeSpan.FromSeconds( 0.5 ) );

			Name_Text = Create_Text( Contestant.Name );
			// Offsets the text left by 9.5 per character, so a ten-letter name starts at -95 and
			// longer names shift further left to stay roughly centred.
			Name_Text.Body.Pos = new Vector3( -9.5f * Contestant.Name.Length, -16.0f, 0.0f );
			Name = new GuiAction( Settings, this, Scene_Layer, Name_Text.Body );
			Name.General_Frame.Pos = new Vector3( 400.0f, 300.0f, 0.0f );
			// The name travels from y 450 up to 200 over 0.75 s when Enter plays its MoveY_Timer;
			// Exit swaps these two values to send it back down.
			Name.MoveY_Start = 450.0f;
			Name.MoveY_Finish = 200.0f;
			Name.MoveY_Timer.Set_Limit( TimeSpan.FromSeconds( 0.75 ) );

			Help = new Image( Load_Texture2D( "Game/Menus/Help_Skip" ) );
			Help.Pos = new Vector3( 640.0f, 670.0f, 0.0f );
			Help.Pos_Cntr = new Vector3( 0.5f, 0.5f, 0.0f );
			Scene_Layer.Add_Image( Help );

			Scene_Timer = new Timer( Time_Manager );
			// Enter begins with a 1.5 s pause before the contestant moves; later stages raise this
			// limit.
			Scene_Timer.Set_Limit( TimeSpan.FromSeconds( 1.5 ) );
			// Hold keeps the timer at its limit, which is what lets the equality checks below see
			// the exact value and fire.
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

			// Timeline: at 1.5 s the contestant slides from -1000 to 350, at 2.0 s the name rises,
			// at 2.25 s the header pops in, and at 3.0 s the entry is done.
			if( Scene_Timer.Get_Time() == TimeSpan.FromSeconds( 1.5 ) )
			{	
				//Move in contestant
				Contestant.Parts.MoveX_Start = -1000.0f;
				Contestant.Parts.MoveX_Finish = 350.0f;
				Contestant.Parts.Set_MoveIn();
				Contestant.Parts.MoveX_Timer.Play();

				// Raising the limit and resuming moves the time past 1.5, so this block cannot
				// fire again on the next frame.
				Scene_Timer.Set_Limit( TimeSpan.FromSeconds( 2.0 ) );
				Scene_Timer.Resume();
			}

			if( Scene_Timer.Get_Time() == TimeSpan.FromSeconds( 2.0 ) )
			{
				Name.MoveY_Timer.Play();
				
				Scene_Timer.Set_Limit( TimeSpan.FromSeconds( 2.25 ) );
				Scene_Timer.Resume();
			}

			if( Scene_Timer.Get_Time() == TimeSpan.FromSeconds( 2.25 ) )
			{
				Header.PopIn_Timer.Play();
				
				Scene_Timer.Set_Limit( TimeSpan.FromSeconds( 3.0 ) );
				Scene_Timer.Resume();
			}

			// These are called every frame, not only at the stage that started them, so each
			// animation keeps advancing after its timer is played.
			Contestant.Parts.Move_X();
			Header.Pop_In();
			Name.Move_Y();
			
			if( Scene_Timer.Get_Time() == TimeSpan.FromSeconds( 3.0 ) )
				Entered = true;


			if( Controller_in_Use.A_Down() )
			{
				Fade_to_GameMode( GameScene.GameModes.RoundStart );
			}


			base.Enter();
		}

		public override void Run()
		{
			if( Init )
			{
				// The greeting starts once; the switch below waits for both a one-second minimum
				// and the end of the line.
				Contestant.Voice.Say
				( 
					this, 
					Settings.VoiceLevel, 
					ParticipantScript.Line.Greeting 
				);

				Scene_Timer.Set_Limit( TimeSpan.FromSeconds( 1.0 ) );
				Scene_Timer.Play();

				Init = false;
			}


			if( 
				Scene_Timer.Get_Time() == TimeSpan.FromSeconds( 1.0 ) &&
				Contestant.Voice.Is_NotTalking()
			)
				Switch_to_GameMode( GameScene.GameModes.ShowTitle );


			base.Run();
		}

		public override void Exit()
		{
			if( Init )
			{
				// The exit slide takes 1.0 s, from 350 to 1000, so the contestant leaves to the
				// right instead of back to the left.
				Contestant.Parts.MoveX_Timer.Set_Limit( TimeSpan.FromSeconds( 1.0 ) );
				//Move out contestant
				Contestant.Parts.MoveX_Start = 350.0f;
				Contestant.Parts.MoveX_Finish = 1000.0f;
				Contestant.Parts.Set_MoveOut();
				Contestant.Parts.MoveX_Timer.Play();

				Scene_Timer.Set_Limit( TimeSpan.FromSeconds( 0.5 ) );
				Scene_Timer.Play();

				Init = false;
			}
			
			// At 0.5 s the header pops out, at 0.75 s the name moves back down, and at 2.0 s the
			// menu fades to the show title.
			if( Scene_Timer.Get_Time() == TimeSpan.FromSeconds( 0.5 ) )
			{
				Header.PopOut_Timer.Play();
				
				Scene_Timer.Set_Limit( TimeSpan.FromSeconds( 0.75 ) );
				Scene_Timer.Resume();
			}

			if( Scene_Timer.Get_Time() == TimeSpan.FromSeconds( 0.75 ) )
			{
				// Set_MoveOut is called before the start and finish are reversed, so the name now
				// moves from 200 down to 450.
				Name.Set_MoveOut();
				Name.MoveY_Start = 200.0f;
				Name.MoveY_Finish = 450.0f;
				Name.MoveY_Timer.Play();

				Scene_Timer.Set_Limit( TimeSpan.FromSeconds( 2.0 ) );
				Scene_Timer.Resume();
			}

			Contestant.Parts.Move_X();
			Header.Pop_Out();
			Name.Move_Y();
			
			if( Scene_Timer.Get_Time() == TimeSpan.FromSeconds( 2.0 ) )
				Fade_to_GameMode( GameScene.GameModes.ShowTitle );

			if( Controller_in_Use.A_Down() )
			{
				Fade_to_GameMode( GameScene.GameModes.RoundStart );
			}

			
			base.Exit();
		}

		/// <summary>
		/// A skips the intro at any time, as the same check does inside Enter and Exit.
		/// </summary>
		public override void Controller_Input()
		{
			if( Controller_in_Use.A_Down() )
			{
				Fade_to_GameMode( GameScene.GameModes.RoundStart );
			}
		}

		public override void On_End_Of_Fade()
		{
			Contestant.Parts.Remove_from_Layer( Scene_Layer );

			base.On_End_Of_Fade();
		}
	}
}
