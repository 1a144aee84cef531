/*
 * Defines a node that can sit under cameras, layers or other frames and holds child frames,
 * images, texts, sounds and collisions. For frames, images and texts the links run both ways. Each
 * add puts the child in the parent's list and the parent in the child's Parent_ list, and each
 * remove undoes both sides. Sounds and collisions are kept only in the frame's own lists. It also
 * carries opacity, colour and the vectors Old_Pos, Older_Pos, Vel and Old_Vel.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using GameFrame.Nodes.Elements;
using GameFrame.Nodes.Elements.Images;
using GameFrame.Nodes.Devices;

namespace GameFrame.Nodes {
   public class Frame : Node {
      public Vector3 Old_Pos;
      public Vector3 Older_Pos;
      public Vector3 Vel;
      public Vector3 Old_Vel;

      public float Opacity;
      public COLOR Color = new COLOR();

      public List<Camera> Parent_Cameras = new List<Camera>();
      public List<Layer> Parent_Layers = new List<Layer>();
      public List<Frame> Parent_Frames = new List<Frame>();

      public List<Frame> Frames = new List<Frame>();
      public List<Image> Images = new List<Image>();
      public List<Text> Texts = new List<Text>();
      public List<Sound> Sounds = new List<Sound>();
      public List<Collision> Collisions = new List<Collision>();

      /// <summary>
      /// Starts fully opaque, with colour channels at 1 and all four vectors at zero.
      /// </summary>
      public Frame() {
         Old_Pos.X = 0f;
         Old_Pos.Y = 0f;
         Old_Pos.Z = 0f;

         Older_Pos.X = 0f;
         Older_Pos.Y = 0f;
         Older_Pos.Z = 0f;

         Vel.X = 0f;
         Vel.Y = 0f;
         Vel.Z = 0f;

         Old_Vel.X = 0f;
         Old_Vel.Y = 0f;
         Old_Vel.Z = 0f;

         Opacity = 1f;

         Color.r = 1f;
         Color.g = 1f;
         Color.b = 1f;
      }

      /// <summary>
      /// The duplicate check looks only at the camera's list, so the parent record is added only
      /// when the frame is new to that camera. Both sides stay in step as long as they are changed
      /// only through these methods.
      /// </summary>
      public void Add_to_Camera(Camera camera) {
         if (!camera.Frames.Contains(this)) {
            camera.Frames.Add(this);
            Parent_Cameras.Add(camera);
         }
      }

      /// <summary>
      /// Both links are removed without a check; removing from a camera that does not hold the
      /// frame changes nothing.
      /// </summary>
      public void Remove_From_Camera(Camera camera) {
         camera.Frames.Remove(this);
         Parent_Cameras.Remove(camera);
      }

      public void Add_to_Layer(Layer layer) {
         if (!layer.Frames.Contains(this)) {
            layer.Frames.Add(this);
            Parent_Layers.Add(layer);
         }
      }

      public void Remove_From_Layer(Layer layer) {
         layer.Frames.Remove(this);
         Parent_Layers.Remove(layer);
      }

      /// <summary>
      /// Gives the same result as frame.Add_Frame(this), seen from the child's side; both calls
      /// leave the two lists in the same state.
      /// </summary>
      public void Add_to_Frame(Frame frame) {
         if (!frame.Frames.Contains(this)) {
            frame.Frames.Add(this);
            Parent_Frames.Add(frame);
         }
      }

      public void Remove_From_Frame(Frame frame) {
         frame.Frames.Remove(this);
         Parent_Frames.Remove(frame);
      }

      public void Add_Frame(Frame frame) {
         if (!this.Frames.Contains(frame)) {
            this.Frames.Add(frame);
            frame.Parent_Frames.Add(this);
         }
      }

      public void Remove_Frame(Frame frame) {
         this.Frames.Remove(frame);
         frame.Parent_Frames.Remove(this);
      }

      /// <summary>
      /// The image keeps its own Parent_Frames list, which is filled here.
      /// </summary>
      public void Add_Image(Image image) {
         if (!this.Images.Contains(image)) {
            this.Images.Add(image);
            image.Parent_Frames.Add(this);
         }
      }

      public void Remove_Image(Image image) {
         this.Images.Remove(image);
         image.Parent_Frames.Remove(this);
      }

      public void Add_Text(Text element) {
         if (!Texts.Contains(element)) {
            Texts.Add(element);
            element.Parent_Frames.Add(this);
         }
      }

      public void Remove_Text(Text element) {
         Texts.Remove(element);
         element.Parent_Frames.Remove(this);
      }

      /// <summary>
      /// Unlike images and texts, the sound gets no back-link to this frame, and the same holds for
      /// collisions.
      /// </summary>
      public void Add_Sound(Sound element) {
         if (!Sounds.Contains(element)) {
            Sounds.Add(element);
         }
      }

      public void Remove_Sound(Sound element) {
         Sounds.Remove(element);
      }

      public void Add_Collision(Collision element) {
         if (!Collisions.Contains(element)) {
            Collisions.Add(element);
         }
      }

      public void Remove_Collision(Collision element) {
         Collisions.Remove(element);
      }
   }
}
