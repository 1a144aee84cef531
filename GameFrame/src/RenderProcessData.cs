/*
 * Plain holder for a layer list, one image, an animation list and a float Z_Pos; both lists start
 * empty.
 */
using System.Collections.Generic;
using GameFrame.Nodes;
using GameFrame.Nodes.Elements;
using GameFrame.Nodes.Elements.Images;

namespace GameFrame {
   public class RenderProcessData {
      public List<Layer> Layers = new List<Layer>();
      public Image Img;
      public List<Animation> Animations = new List<Animation>();
      public float Z_Pos;

      public RenderProcessData() { }

   }

}
