/*
 * Holds an audio emitter, a listener and the scene manager given at construction. While active,
 * each Render passes that manager's SystemScreen camera to Process, which walks the camera's
 * Sounds list. The camera comes from the stored manager, not from the argument to Render.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using GameFrame.Nodes;
using GameFrame.Nodes.Elements;
using GameFrame.Nodes.Elements.Images;
using GameFrame.Nodes.Devices;

namespace GameFrame.Renderers {
   public class AudioRenderer {
      public bool IsActive;

      SceneManager Scene_Manager;

      Microsoft.Xna.Framework.Audio.AudioEmitter Emitter = new Microsoft.Xna.Framework.Audio.AudioEmitter();
      Microsoft.Xna.Framework.Audio.AudioListener Listener = new Microsoft.Xna.Framework.Audio.AudioListener();

      public AudioRenderer(SceneManager scene_manager) {
         IsActive = true;
         Scene_Manager = scene_manager;
      }

      public void Render(SceneManager scene_manager) {
         if (IsActive) {
            Process(Scene_Manager.SystemScreen);
         }
      }

      public void Process(Camera camera) {
         foreach (Sound sound in camera.Sounds) {
         }
      }
   }

}
