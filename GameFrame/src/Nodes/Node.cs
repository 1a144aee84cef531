using Microsoft.Xna.Framework;

namespace GameFrame.Nodes {
   /// <summary>
   /// Anything placed in a scene: position, scale and rotation, each with its own centre. The
   /// centres are fractions of the size (.5 is the middle); scale starts at one.
   /// </summary>
   public class Node {
      public bool IsActive = true;

      public Vector3 Pos;
      public Vector3 Pos_Cntr;
      public Vector3 Scl = Vector3.One;
      public Vector3 Scl_Cntr;
      public Vector3 Rtn;
      public Vector3 Rtn_Cntr;
   }
}

namespace GameFrame.Nodes.Elements {
   /// <summary>
   /// A node that is drawn, played or tested: images, texts, sounds and collisions.
   /// </summary>
   public class Element : Node { }
}
