/*
 * Defines a grouping node that can sit under scenes, cameras or other layers and holds child
 * layers, frames, images, texts, sounds and collisions. Links to scenes, cameras, layers, frames,
 * images and texts are recorded on both sides. Each add is guarded by a Contains check on the
 * containing list, and each remove clears both sides. Sounds and collisions live only in this
 * layer's own lists.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using GameFrame.Nodes.Elements;
using GameFrame.Nodes.Devices;

namespace GameFrame.Nodes {
   public class Layer : Node {

      public float Opacity;
      public COLOR Color = new COLOR();

      public List<Scene> Parent_Scenes = new List<Scene>();
      public List<Layer> Parent_Layers = new List<Layer>();
      public List<Camera> Parent_Cameras = new List<Camera>();

      public List<Layer> Layers = new List<Layer>();
      public List<Frame> Frames = new List<Frame>();

      public List<Image> Images = new List<Image>();
      public List<Text> Texts = new List<Text>();
      public List<Sound> Sounds = new List<Sound>();
      public List<Collision> Collisions = new List<Collision>();

      /// <summary>
      /// Sets full opacity and colour channels to 1, and zeroes the three _Cntr vectors inherited
      /// from Node.
      /// </summary>
      public Layer() {
         Opacity = 1f;
         Pos_Cntr.X = 0f;
         Pos_Cntr.Y = 0f;
         Pos_Cntr.Z = 0f;
         Scl_Cntr.X = 0f;
         Scl_Cntr.Y = 0f;
         Scl_Cntr.Z = 0f;
         Rtn_Cntr.X = 0f;
         Rtn_Cntr.Y = 0f;
         Rtn_Cntr.Z = 0f;
         Color.r = 1f;
         Color.g = 1f;
         Color.b = 1f;
      }

      /// <summary>
      /// The guard checks only the scene's list. If something already placed the layer in
      /// scene.Layers directly, Parent_Scenes is not updated here.
      /// </summary>
      public void Add_to_Scene(Scene scene) {
         if (!scene.Layers.Contains(this)) {
            scene.Layers.Add(this);
            Parent_Scenes.Add(scene);
         }
      }

      public void Remove_From_Scene(Scene scene) {
         scene.Layers.Remove(this);
         Parent_Scenes.Remove(scene);
      }

      /// <summary>
      /// Makes this layer a child of the given one; layer.Add_Layer(this) produces the same two
      /// links.
      /// </summary>
      public void Add_to_Layer(Layer layer) {
         if (!layer.Layers.Contains(this)) {
            layer.Layers.Add(this);
            this.Parent_Layers.Add(layer);
         }
      }

      public void Remove_From_Layer(Layer layer) {
         layer.Layers.Remove(this);
         this.Parent_Layers.Remove(layer);
      }

      public void Add_to_Camera(Camera camera) {
         if (!camera.Layers.Contains(this)) {
            camera.Layers.Add(this);
            Parent_Cameras.Add(camera);
         }
      }

      public void Remove_From_Camera(Camera camera) {
         camera.Layers.Remove(this);
         Parent_Cameras.Remove(camera);
      }

      /// <summary>
      /// Adds the child and records this layer in the child's Parent_Layers.
      /// </summary>
      public void Add_Layer(Layer layer) {
         if (!Layers.Contains(layer)) {
            Layers.Add(layer);
            layer.Parent_Layers.Add(this);
         }
      }

      public void Remove_Layer(Layer layer) {
         Layers.Remove(layer);
         layer.Parent_Layers.Remove(this);
      }

      /// <summary>
      /// Frame.Add_to_Layer(this) builds the same pair of links.
      /// </summary>
      public void Add_Frame(Frame frame) {
         if (!Frames.Contains(frame)) {
            Frames.Add(frame);
            frame.Parent_Layers.Add(this);
         }
      }

      public void Remove_Frame(Frame frame) {
         Frames.Remove(frame);
         frame.Parent_Layers.Remove(this);
      }

      /// <summary>
      /// The image records this layer in its Parent_Layers, alongside any Parent_Frames it has from
      /// frames.
      /// </summary>
      public void Add_Image(Image element) {
         if (!Images.Contains(element)) {
            Images.Add(element);
            element.Parent_Layers.Add(this);
         }
      }

      public void Remove_Image(Image element) {
         Images.Remove(element);
         element.Parent_Layers.Remove(this);
      }

      public void Add_Text(Text element) {
         if (!Texts.Contains(element)) {
            Texts.Add(element);
            element.Parent_Layers.Add(this);
         }
      }

      public void Remove_Text(Text element) {
         Texts.Remove(element);
         element.Parent_Layers.Remove(this);
      }

      /// <summary>
      /// Sounds and collisions get no back-link. The same sound can sit in several layers and
      /// cameras at once, since each guard checks only its own list.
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
