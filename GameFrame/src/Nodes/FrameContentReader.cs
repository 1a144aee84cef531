/*
 * Content pipeline reader that builds a new Frame for each read and sets its Pos from the single
 * Vector3 in the stream. The matching writer must emit exactly that one value.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using GameFrame.Nodes;
using GameFrame.Nodes.Elements;
using GameFrame.Nodes.Elements.Images;
using GameFrame.Nodes.Devices;

namespace GameFrame.Nodes {
   public class FrameContentReader : ContentTypeReader<Frame> {
      protected override Frame Read(ContentReader input, Frame existingInstance) {
         Frame Frm = new Frame();

         Frm.Pos = input.ReadVector3();

         return Frm;
      }
   }
}
