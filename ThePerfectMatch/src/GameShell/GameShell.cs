using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using GameFrame;

namespace GameShell {

	/// <summary>
	/// The basis for the game.
	/// Load all Scenes here.
	/// </summary>
	public class GameShell : Game {

		/// <summary>
		/// Owns every scene plus the shared screen, graphics and content settings; Update and Draw
		/// forward to it each frame.
		/// </summary>
		SceneManager Scene_Manager;
		bool Initialized = false;

		public GameShell() {
			// Init the GamerServicesComponent.
			GamerServicesComponent gscomponent = new GamerServicesComponent(this);
			this.Components.Add(gscomponent);

			Scene_Manager = new SceneManager(this);
			// The output is 1920x1080 only when the display reports a width of exactly 1920; any
			// other width gets 1280x720.
			if (Microsoft.Xna.Framework.Graphics.GraphicsAdapter.DefaultAdapter.CurrentDisplayMode.Width == 1920) {
				Scene_Manager.SystemScreen.Screen.Width = 1920; Scene_Manager.SystemScreen.Screen.Height = 1080;
			}
			else {
				Scene_Manager.SystemScreen.Screen.Width = 1280; Scene_Manager.SystemScreen.Screen.Height = 720;
			}
			// The view stays 1280x720 whatever the screen size, the size GameScene lays its screen
			// out at, so layouts are authored at one resolution and scaled to the screen.
			Scene_Manager.SystemScreen.View.Width = 1280; Scene_Manager.SystemScreen.View.Height = 720;
			Scene_Manager.Update_Settings();
			Scene_Manager.Game_Data.Content_Manager.RootDirectory = "Content";
		}

		protected override void Initialize() {
			// Runs first so the added components, gamer services among them, are initialized
			// before the scene manager's data and 2D graphics set up.
			base.Initialize();
			Scene_Manager.Game_Data.Init(this);
			Scene_Manager.Graphics_2D.Init(Scene_Manager);
		}

		protected override void LoadContent() {
		}

		protected override void UnloadContent() {
		}

		protected override void Update(GameTime gameTime) {
			// The first scene is added on the first Update, once Initialize has set up the scene
			// manager.
			if (!Initialized) {
				Scene_Manager.Add_Scene(new StartUp(Scene_Manager, "StartUp"));
				Scene_Manager.Storage_Manager.NoProfileStorage = true;
				Initialized = true;
			}
			base.Update(gameTime);
			Scene_Manager.Update(gameTime);
		}

		protected override void Draw(GameTime gameTime) {
			// Scenes render before base.Draw, which draws the game's components afterwards.
			Scene_Manager.Render();
			base.Draw(gameTime);
		}
	}
}
