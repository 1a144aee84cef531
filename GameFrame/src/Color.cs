namespace GameFrame {
   /// <summary>
   /// A colour with each channel from 0 to 1; it starts black.
   /// </summary>
   public class COLOR {
      public float r;
      public float g;
      public float b;

      public COLOR() { }

      public COLOR(float r, float g, float b) {
         this.r = r;
         this.g = g;
         this.b = b;
      }
   }
}
