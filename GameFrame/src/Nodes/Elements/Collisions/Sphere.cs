/*
 * Sphere-shaped collision element with sizes along X, Y and Z, each defaulting to 1.
 */
namespace GameFrame.Nodes.Elements.Collisions
{
    public class Sphere : Collision
    {
        public float Size_X;
        public float Size_Y;
        public float Size_Z;

        public Sphere()
        {
            this.Size_X = 1.0f;
            this.Size_Y = 1.0f;
            this.Size_Z = 1.0f;
        }
    }
}
