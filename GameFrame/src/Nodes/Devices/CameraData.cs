using Microsoft.Xna.Framework;
using GameFrame.Renderers;
using GameFrame.Nodes;

namespace GameFrame.Nodes.Devices
{
    /// <summary>
    /// Holds a camera's position, scale and rotation, each with its own centre, plus its size. The
    /// renderer reads the scale centre and position centre as percentages of Width and Height.
    /// </summary>
    public class CameraData
    {

        public Vector3 Pos;
        public Vector3 Pos_Cntr;
        public Vector3 Scl;
        public Vector3 Scl_Cntr;
        public Vector3 Rtn;
        public Vector3 Rtn_Cntr;

        public int Width;
        public int Height;
        public int Depth;
        public float Boundry;
        public float Zoom;

        public CameraData()
        {
            //X is for horizontal position
            //Y is for vertical position
            //Z is for depth

            //Position -X is left
            Pos.X = 0.0f;
            //Position -Y is up
            Pos.Y = 0.0f;
            // Z takes part in depth ordering only. The 2D transforms reset it to zero before
            // drawing.
            Pos.Z = 0.0f;
            Pos_Cntr.X = 0.0f;
            Pos_Cntr.Y = 0.0f;
            Pos_Cntr.Z = 0.0f;

            //Scaling X means wider (default = 1.0)
            //Scaling Y means taller
            Scl.X = 1.0f;
            Scl.Y = 1.0f;
            Scl.Z = 1.0f;
            // The centres start at zero, so scaling and rotation pivot on the top-left corner
            // until they are set.
            Scl_Cntr.X = 0.0f;
            Scl_Cntr.Y = 0.0f;
            Scl_Cntr.Z = 0.0f;

            Rtn.X = 0.0f;
            Rtn.Y = 0.0f;
            Rtn.Z = 0.0f;
            Rtn_Cntr.X = 0.0f;
            Rtn_Cntr.Y = 0.0f;
            Rtn_Cntr.Z = 0.0f;

            Width = 600;
            Height = 400;
            // Width and Height default to 600x400.
            Depth = 100;
            //Boundry is how far away Z things must be
            //before the camera stops rendering.
            Boundry = -10.0f;
            //Zoom is a value that defines how much to bump
            //the size of a camera's screen. This is done for
            //cameras that are zooming in and out of a scene.
            Zoom = 0.0f;
        }
    }
}
