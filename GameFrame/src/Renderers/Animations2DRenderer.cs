/*
 * Advances animation frame counters by one step on each render call, not by elapsed time. Callers
 * fill Animations_to_Render. While active, Render steps each animation through Process, and
 * Purge_Animations empties the list.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using GameFrame.Nodes.Elements.Images;
using GameFrame.Nodes.Devices;
using GameFrame.Renderers;
using GameFrame.Nodes.Elements;

namespace GameFrame.Renderers {
   public class Animations2DRenderer {
      public bool IsActive;

      public List<Animation> Animations_to_Render = new List<Animation>();

      public Animations2DRenderer(SceneManager scene_manager) {
         IsActive = true;
      }

      public void Render(SceneManager scene_manager) {
         if (IsActive) {
            foreach (Animation animation in Animations_to_Render) {
               Process(animation);
            }
         }
      }

      public void Purge_Animations() {
         Animations_to_Render.Clear();
      }

      /// <summary>
      /// An unpaused animation that is playing or looping moves up one frame. Past FrameCount,
      /// Playing is checked first: the animation stops and stays on FrameCount, while looping alone
      /// wraps to 1. Example with FrameCount 8 at frame 8: playing gives 9, then stops on 8;
      /// looping gives 1.
      /// </summary>
      public void Process(Animation anim) {
         bool last_frame = false;

         if (!anim.Paused) {
            if (anim.Playing || anim.Looping) {
               anim.CurrentFrame++;
               if (anim.CurrentFrame > anim.FrameCount) {
                  if (anim.Playing) {
                     anim.Stop();
                     anim.CurrentFrame = anim.FrameCount;
                     last_frame = true;
                  }
                  else {
                     anim.CurrentFrame = 1;
                  }
               }
            }
         }
         // A stopped animation is held at StopFrame, except on the call where playback just ended,
         // which keeps FrameCount.
         if (anim.Stopped && !last_frame) {
            anim.CurrentFrame = anim.StopFrame;
         }
      }
   }
}
