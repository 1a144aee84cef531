/*
 * Shows an overscan guide image and lets the current pad nudge the shared OverscanAmount setting
 * left or right. Enter and Exit finish at once, so the screen has no entry or exit animation. All
 * the work is in Controller_Input: each accepted press moves the value by 0.01, clamped to the
 * range 0 to 1. Start saves the options and returns to the main game mode. Delay_Timer spaces out
 * repeated steps while a direction is held.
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
	class OverscanSetup : Menu
	{
		// GUI
		private Image
			OverscanGuide;

		// Other
		private Timer
			Scene_Timer,
			Delay_Timer;

		//-----------------------------------------------------------------------
		
		public OverscanSetup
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

		//-----------------------------------------------------------------------

		public override void Load()
		{
			base.Load();

			OverscanGuide = 
				new Image( Load_Texture2D( "Game/Menus/Overscan_Guide" ) );
			OverscanGuide.Add_to_Layer( Scene_Layer );

			Delay_Timer = new Timer( Time_Manager );
			// Delay_Timer is started after each input, and a held direction changes the value
			// again only once it is back to zero.
			Delay_Timer.Set_Limit( TimeSpan.FromSeconds( 0.25 ) );
			Delay_Timer.OnLimitReach = LimitAction.No_Action;
		}

		public override void Update() { base.Update(); }

		//-----------------------------------------------------------------------

		public override void Enter()
		{
			if( Init )
			{
				Scene_Layer.IsActive = true;

				Init = false;
			}
			
			// Entered and Exited are set on the first call, so the mode change is immediate.
			Entered = true;

			base.Enter();
		}

		public override void Run()
		{
			if( Init )
			{
				Init = false;
			}

			base.Run();
		}

		public override void Exit()
		{
			if( Init )
			{
				Init = false;
			}

			Exited = true;

			base.Exit();
		}

		public override void Controller_Input()
		{
			if( 
				Delay_Timer.Get_Time() == TimeSpan.Zero &&
				( Controller_in_Use.DPadLeft_Down() || 
				Controller_in_Use.LeftThumbstickLeft_Down() )
			)
			{
				// A step below zero is clamped: for example, 0.005 - 0.01 gives -0.005, which
				// becomes 0.
				MainGameScene.Options_Settings.OverscanAmount -= 0.01f;
				if( MainGameScene.Options_Settings.OverscanAmount < 0.0f )
					MainGameScene.Options_Settings.OverscanAmount = 0.0f;
				
				Delay_Timer.Play();
			}
			
			if( 
				Delay_Timer.Get_Time() == TimeSpan.Zero &&
				( Controller_in_Use.DPadRight_Down() || 
				Controller_in_Use.LeftThumbstickRight_Down() )
			)
			{
				// Clamped at the top the same way, so repeated presses stop at 1.0.
				MainGameScene.Options_Settings.OverscanAmount += 0.01f;
				if( MainGameScene.Options_Settings.OverscanAmount > 1.0f )
					MainGameScene.Options_Settings.OverscanAmount = 1.0f;
				
				Delay_Timer.Play();
			}

			if( Controller_in_Use.Start_Down() )
			{
				// Settings are saved under "Settings" in "Saved Data" before going back to the main
				// menu, so the new overscan persists.
				Storage_Manager.Set_Container( "Saved Data" );
				Storage_Manager.Save
				( 
					MainGameScene.Options_Settings, 
					MainGameScene.Options_Settings.GetType(),
					"Settings"
				);

				// The save happens before the switch, so the main menu and later sessions see the
				// new value.
				Switch_to_GameMode( GameScene.GameModes.Main );

				// Starting the delay here also makes a direction held at the same moment wait 0.25
				// s before it changes the value.
				Delay_Timer.Play();
			}
		}
	}
}
