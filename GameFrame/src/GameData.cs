/*
 * Bundles the graphics, content, audio and timing objects the framework shares into one object.
 * The constructor and Init run at different points. The constructor creates the
 * GraphicsDeviceManager from the game and picks up its ContentManager. Init reads the game's
 * GraphicsDevice and builds a SpriteBatch on it.
 */
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;

namespace GameFrame {

   [System.Serializable]
   public class SavedData { }

   public class GameData {
      public Microsoft.Xna.Framework.GraphicsDeviceManager GraphDev_Manager;
      public Microsoft.Xna.Framework.Content.ContentManager Content_Manager;
      public GraphicsDevice Graphics_Device;

      public SpriteBatch Sprite_Batch;
      public AudioEngine Audio_Engine;
      public SoundBank Sound_Bank;
      public WaveBank Wave_Bank;

      public TimeData Time = new TimeData();

      /// <summary>
      /// Graphics_Device and Sprite_Batch stay null until Init runs.
      /// </summary>
      public GameData(Microsoft.Xna.Framework.Game game) {
         GraphDev_Manager = new Microsoft.Xna.Framework.GraphicsDeviceManager(game);
         Content_Manager = game.Content;
      }

      public void Init(Microsoft.Xna.Framework.Game game) {
         Graphics_Device = game.GraphicsDevice;
         Sprite_Batch = new SpriteBatch(Graphics_Device);
      }
   }

   public class TimeData {
      public Microsoft.Xna.Framework.GameTime Game_Time;

      /// <summary>
      /// A global multiplier that TimeManager.Update applies to each frame's elapsed milliseconds.
      /// </summary>
      public float GameSpeed;

      public TimeData() {
         GameSpeed = 1f;
      }
   }

   public class SceneData {
      public SceneData() { }
   }
}
