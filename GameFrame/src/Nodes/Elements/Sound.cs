/*
 * Wraps an audio Cue so it can be attached to layers and cameras. Add_to_Layer and Add_to_Camera
 * put the sound into the target's Sounds list once, skipping it if already present, and the
 * removal methods take it out. Set_Sound swaps the cue in place.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using GameFrame.Nodes.Devices;

namespace GameFrame.Nodes.Elements {
   public class Sound : Element {
      public string Name;
      public Cue AudioCue;

      public Sound(Cue cue) {
         AudioCue = cue;
      }

      public void Set_Sound(Cue cue) {
         AudioCue = cue;
      }

      public void Add_to_Layer(Layer layer) {
         if (!layer.Sounds.Contains(this)) {
            layer.Sounds.Add(this);
         }
      }

      public void Remove_From_Layer(Layer layer) {
         layer.Sounds.Remove(this);
      }

      public void Add_to_Camera(Camera camera) {
         if (!camera.Sounds.Contains(this)) {
            camera.Sounds.Add(this);
         }
      }

      public void Remove_From_Camera(Camera camera) {
         camera.Sounds.Remove(this);
      }
   }
}
