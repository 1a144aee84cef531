using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;
using GameFrame.Nodes.Elements;

namespace GameFrame.Nodes.Devices
{
    /// <summary>
    /// Looks at its View of the layers, frames, texts and images it holds and draws them into
    /// Render_Target; the renderer then places that texture as Rendering where Screen sits.
    /// Clear_BG fills the target with BG_Color first.
    /// </summary>
    public class Camera
    {
        public bool IsActive = true;

        public CameraData Screen = new CameraData();
        public CameraData View = new CameraData();

        public Image Rendering = new Image(null);
        public RenderTarget2D Render_Target;

        public COLOR BG_Color = new COLOR();
        public bool Clear_BG = true;

        public float Opacity = 1f;
        public COLOR Color = new COLOR(1, 1, 1);

        public Debugger Debug = new Debugger();
        public bool Debugging;

        public List<Layer> Layers = new List<Layer>();
        public List<Frame> Frames = new List<Frame>();
        public List<Text> Texts = new List<Text>();
        public List<Image> Images = new List<Image>();
        public List<Sound> Sounds = new List<Sound>();

        public void Add_to_Scene(Scene scene)
        {
            scene.Add_Camera(this);
        }
        public void Remove_From_Scene(Scene scene)
        {
            scene.Remove_Camera(this);
        }
    }
}
