/*
 * Draws the 2D elements of every active scene through its cameras, and then the system screen. For
 * each camera, Process gathers each active image reachable through layers, frames and texts into
 * RenderData, tracking the enclosing layers on the Layers stack. It then binds the camera's own
 * render target, or the back buffer for the system screen, sorts the gathered images by summed Z,
 * and builds each image's matrix outward through its frames, layers and the camera before drawing.
 * RenderData and Layers are shared by the Process overloads and cleared after each camera, so one
 * camera must finish before the next begins.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Storage;
using GameFrame;
using GameFrame.Nodes;
using GameFrame.Nodes.Elements;
using GameFrame.Nodes.Devices;
using GameFrame.Nodes.Elements.Images;

namespace GameFrame.Renderers
{
    /// <summary>
    /// This object exists SOLELY to render the COMPONENTS
    /// of a scene AFTER they have been transformed in 3D
    /// space.
    /// 
    /// Vital note: This object, at current, DOES NOT render 3D Models, NOR does it render a 3D world!
    /// </summary>
    public class Graphics2DRenderer
    {

        /// <summary>
        /// IsActive will determine if the Renderer will render the Scene,
        /// or -ignore- it and simply continue on without render it.
        /// </summary>
        public bool IsActive;

        /// <summary>
        /// Set at construction; supplies the graphics device, sprite batch, system screen and 2D
        /// animation list used while drawing.
        /// </summary>
        public SceneManager Scene_Manager;
        public Camera Current_Camera;

        /// <summary>
        /// One entry per image gathered for the camera being processed; filled by Process(Image),
        /// sorted and drawn in Process(Camera), then cleared.
        /// </summary>
        public List<RenderProcessData> RenderData = new List<RenderProcessData>();

        /// <summary>
        /// Stack of the layers enclosing the element being gathered, outermost first;
        /// Process(Layer) pushes on entry and removes on exit, and Process(Image) copies the stack
        /// into the image's entry.
        /// </summary>
        public List<Layer> Layers = new List<Layer>();

        /// <summary>
        /// Color is blended by source alpha over the destination (non-premultiplied); alpha adds
        /// the source alpha to what the destination keeps.
        /// </summary>
        BlendState Alpha_Blend = new BlendState
        {
            ColorSourceBlend = Blend.SourceAlpha,
            ColorDestinationBlend = Blend.InverseSourceAlpha,
            AlphaSourceBlend = Blend.One,
            AlphaDestinationBlend = Blend.InverseSourceAlpha
        };


        /// <summary>
        /// The method being called here is where
        /// we set what our Renderer will do before
        /// it actively renders the scenes, so we need
        /// to hold that off until UPDATE. Load is run
        /// BEFORE Content is completely loaded into
        /// memory, so we can't set image textures, for
        /// example.
        /// Ergo, the Game Class and such will call
        /// this method when the Scene has been loaded
        /// and content is available for rendering.
        /// </summary>
        /// <param name="scene_manager"></param>
        public Graphics2DRenderer(SceneManager scene_manager)
        {
            IsActive = true;

            Scene_Manager = scene_manager;
        }

        public void Init(SceneManager scene_manager)
        {
        }


        /// <summary>
        /// Cameras of inactive scenes are skipped entirely. The system screen is processed last,
        /// after every scene camera has drawn into its own target.
        /// </summary>
        public void Render(SceneManager scene_manager)
        {

            if (IsActive)
            {
                //Check for Scene Cameras
                foreach (Scene scene in scene_manager.Scenes)
                {
                    if (scene.IsActive)
                    {

                        foreach (Camera camera in scene.Cameras)
                        {
                            Process(camera);
                        }
                    }
                }

                Process(scene_manager.SystemScreen);
            }
        }

        /// <summary>
        /// Empties the camera list of every scene the scene manager holds.
        /// </summary>
        public void Purge_Cameras()
        {
            foreach (Scene scene in Scene_Manager.Scenes)
            {
                scene.Cameras.Clear();
            }
        }


        /// <summary>
        /// Process will take all of the items within the
        /// camera, and depending on its 3D-transformations,
        /// translate them BACK to 2D-coordinates for XNA.
        /// The 2D coordinates for XNA will be held in the
        /// ACTUAL objects (like images), so the renderer
        /// simply does transform calculations and stores
        /// the data temporarily, in a RenderProcessData object
        /// per each element to render within the camera.
        /// </summary>
        /// <param name="camera"></param>
        public Image Process(Camera camera)
        {
            // When the camera is inactive, nothing is gathered or drawn and its existing Rendering
            // image is returned as is.
            if (camera.IsActive)
            {
                // Gathering order does not set draw order; the Z sort below does.
                foreach (Layer layer in camera.Layers)
                {
                    Process(layer);
                }

                foreach (Frame frame in camera.Frames)
                {
                    Process(frame);
                }

                foreach (Text text in camera.Texts)
                {
                    Process(text);
                }

                foreach (Image im in camera.Images)
                {
                    if (im.Txtr != null)
                        Process(im);
                }

                // Cameras other than the system screen draw offscreen into a target sized to their
                // Screen, created on first use and recreated when the Screen size changes.
                if (!camera.Equals(Scene_Manager.SystemScreen))
                {
                    if (camera.Render_Target == null)
                    {
                        // With DiscardContents the target's contents are not kept across
                        // rebinding; it is cleared below on every pass anyway.
                        camera.Render_Target = new RenderTarget2D(
                        Scene_Manager.Game_Data.Graphics_Device,
                        camera.Screen.Width,
                        camera.Screen.Height,
                        false, SurfaceFormat.Color, DepthFormat.None, 0, RenderTargetUsage.DiscardContents);
                    }
                    else
                    {
                        if (camera.Render_Target.Width != camera.Screen.Width
                        || camera.Render_Target.Height != camera.Screen.Height)
                        {

                            // The old target, which is also its texture, is released before a new
                            // one replaces it, so nothing leaks on resize.
                            camera.Render_Target.Dispose();

                            camera.Render_Target = new RenderTarget2D(
                            Scene_Manager.Game_Data.Graphics_Device,
                            camera.Screen.Width,
                            camera.Screen.Height,
                            false, SurfaceFormat.Color, DepthFormat.None, 0, RenderTargetUsage.DiscardContents);
                        }
                    }

                    Scene_Manager.Game_Data.Graphics_Device.SetRenderTarget(camera.Render_Target);
                }
                else
                {
                    Scene_Manager.Game_Data.Graphics_Device.SetRenderTarget(null);
                }

                ImageRender img;
                Rectangle source;

                // The viewport covers the whole camera Screen from the top-left corner, so drawing
                // coordinates are Screen pixels.
                Viewport viewport = new Viewport();

                viewport.X = 0;
                viewport.Y = 0;

                viewport.Width = camera.Screen.Width;
                viewport.Height = camera.Screen.Height;

                viewport.MinDepth = 0f;
                viewport.MaxDepth = 1f;

                Scene_Manager.Game_Data.GraphDev_Manager.GraphicsDevice.Viewport = viewport;

                //Program layer colors to be BGgColor
                int bg_r = Tool.OfPercent_Int(camera.BG_Color.r, 255.0f);
                int bg_g = Tool.OfPercent_Int(camera.BG_Color.g, 255.0f);
                int bg_b = Tool.OfPercent_Int(camera.BG_Color.b, 255.0f);

                // Each BG_Color channel goes through Tool.OfPercent_Int against 255 to give a
                // byte, and the background alpha is fixed at 255.
                Color bg_color = new Color((byte)bg_r, (byte)bg_g, (byte)bg_b, (byte)255);

                // Without Clear_BG the target is cleared to transparent, so only the drawn images
                // carry color.
                if (camera.Clear_BG)
                {
                    Scene_Manager.Game_Data.GraphDev_Manager.GraphicsDevice.Clear(bg_color);
                }
                else
                {
                    Scene_Manager.Game_Data.GraphDev_Manager.GraphicsDevice.Clear(Color.Transparent);
                }

                {
                    int i;
                    int j;
                    RenderProcessData temp;

                    //Render The Images!
                    for (i = 0; i < RenderData.Count; i++)
                    {
                        // Selection sort by ascending Z_Pos: each pass moves the smallest
                        // remaining Z to position i, so lower Z is drawn first and higher Z ends
                        // up on top. Entries with equal Z keep no guaranteed order.
                        for (j = i; j < RenderData.Count; j++)
                        {
                            if (RenderData[j].Z_Pos < RenderData[i].Z_Pos)
                            {
                                temp = RenderData[i];
                                RenderData[i] = RenderData[j];
                                RenderData[j] = temp;
                            }
                        }
                    }

                    foreach (RenderProcessData render in RenderData)
                    {
                        img = new ImageRender();

                        source = Rectangle.Empty;
                        // Without an animation, the whole texture is the source.
                        if (render.Img.CurrentAnimation == null)
                        {
                            source.X = 0;
                            source.Y = 0;
                            source.Width = render.Img.Txtr.Width;
                            source.Height = render.Img.Txtr.Height;
                        }

                        if (render.Img.CurrentAnimation != null && render.Img.CurrentAnimation.Framesets.Count > 0)
                        {
                            // CurrentFrame counts from 1. The index skips each frameset's
                            // Cels_X*Cels_Y cels until it lands inside one, then splits into
                            // column and row. Example: framesets of 4x2 and 3x3 with CurrentFrame
                            // 11 give idx 10, which skips the first 8 cels to 2, so column 2, row
                            // 0 of the second set.
                            int idx = render.Img.CurrentAnimation.CurrentFrame - 1;
                            foreach (Frameset frameset in render.Img.CurrentAnimation.Framesets)
                            {
                                if (idx >= frameset.Cels_X * frameset.Cels_Y)
                                {
                                    idx -= frameset.Cels_X * frameset.Cels_Y;
                                }
                                else
                                {
                                    int x = 0;
                                    int y = 0;
                                    while (idx >= frameset.Cels_X)
                                    {
                                        idx -= frameset.Cels_X;
                                        y++;
                                    }
                                    x = idx;

                                    // Cel size is the frameset region split evenly; Start_X 0,
                                    // End_X 96 and Cels_X 3 give width 32, so column 2 starts at X
                                    // 64. Integer division drops any remainder.
                                    int width = (frameset.End_X - frameset.Start_X) / frameset.Cels_X;
                                    int height = (frameset.End_Y - frameset.Start_Y) / frameset.Cels_Y;

                                    source.X = frameset.Start_X + (width * x);
                                    source.Y = frameset.Start_Y + (height * y);

                                    source.Width = width;
                                    source.Height = height;
                                    break;
                                }
                            }
                        }

                        // The cel size is what the image transform measures its position, rotation
                        // and scale centers against.
                        img.Width = source.Width;
                        img.Height = source.Height;

                        // Transform(Image) starts Final_Mat afresh and the other overloads
                        // multiply onto it, so this call must come first. Each later multiply
                        // applies after the earlier ones: the image's own scale and rotation, then
                        // its frames (each also walking its own parent frames), then layers from
                        // innermost to outermost, then the camera. Opacity and color are combined
                        // at each level in the same order.
                        Transform(img, render.Img);
                        foreach (Frame frame in render.Img.Parent_Frames)
                        {
                            Transform(img, frame);
                        }
                        for (int layer_idx = render.Layers.Count; layer_idx > 0; layer_idx--)
                        {
                            Transform(img, render.Layers[layer_idx - 1]);
                        }
                        Transform(img, camera);

                        // Tint and opacity after every level has been applied.
                        Color color = new Color((byte)img.Color_R, (byte)img.Color_G, (byte)img.Color_B, (byte)img.Opacity);

                        Vector2 rotation_origin = Vector2.Zero;
                        rotation_origin.X = 0.0f;
                        rotation_origin.Y = 0.0f;

                        Vector2 pos = Vector2.Zero;
                        pos.X = img.Pos.X;
                        pos.Y = img.Pos.Y;

                        // Each image gets its own Begin and End because SpriteBatch takes one
                        // transform matrix per batch and every image has its own Final_Mat.
                        // Rotation and scale in Draw stay neutral since the matrix carries them.
                        Scene_Manager.Game_Data.Sprite_Batch.Begin(SpriteSortMode.Deferred, Alpha_Blend, null, null, null, null, img.Final_Mat);
                        Scene_Manager.Game_Data.Sprite_Batch.Draw(
                            render.Img.Txtr,
                            pos,
                            source,
                            color,
                            0,
                            rotation_origin,
                            1,
                            SpriteEffects.None,
                            0);

                        Scene_Manager.Game_Data.Sprite_Batch.End();
                    }

                    // Debug text is drawn after the images into the same target, so it sits on top
                    // of them.
                    if (camera.Debugging)
                    {
                        camera.Debug.Display(Scene_Manager);
                    }

                    // The target must be unbound before it can be drawn as a texture. It is
                    // then placed where the camera's Screen sits.
                    if (!camera.Equals(Scene_Manager.SystemScreen))
                    {
                        Scene_Manager.Game_Data.Graphics_Device.SetRenderTarget(null);
                        // RenderTarget2D derives from Texture2D, so the target itself serves as
                        // the Rendering image's texture without a copy.
                        camera.Rendering.Txtr = camera.Render_Target;

                        camera.Rendering.Pos = camera.Screen.Pos;
                        camera.Rendering.Pos_Cntr = camera.Screen.Pos_Cntr;
                        camera.Rendering.Rtn = camera.Screen.Rtn;
                        camera.Rendering.Rtn_Cntr = camera.Screen.Rtn_Cntr;
                        camera.Rendering.Scl = camera.Screen.Scl;
                        camera.Rendering.Scl_Cntr = camera.Screen.Scl_Cntr;
                    }

                    // Cleared so the next camera starts with nothing gathered and an empty layer
                    // stack.
                    RenderData.Clear();
                    Layers.Clear();
                }
            }

            // Returned even when the camera is inactive.
            return camera.Rendering;
        }

        /// <summary>
        /// Nested layers are gathered first, then this layer's frames, texts and images, all while
        /// this layer is on the Layers stack; removing it on exit keeps the stack matching the
        /// current nesting.
        /// </summary>
        public void Process(Layer layer)
        {
            if (layer.IsActive)
            {
                Layers.Add(layer);
                foreach (Layer child_layer in layer.Layers)
                {
                    Process(child_layer);
                }

                foreach (Frame frame in layer.Frames)
                {
                    Process(frame);
                }

                foreach (Text text in layer.Texts)
                {
                    Process(text);
                }

                foreach (Image img in layer.Images)
                {
                    if (img.Txtr != null)
                        Process(img);
                }
                Layers.Remove(layer);
            }
        }

        /// <summary>
        /// Frames do not join the Layers stack; an image reaches its frames through its own
        /// Parent_Frames, both for Z and for transforms.
        /// </summary>
        public void Process(Frame frame)
        {
            if (frame.IsActive)
            {
                foreach (Frame child_frame in frame.Frames)
                {
                    Process(child_frame);
                }

                foreach (Text text in frame.Texts)
                {
                    Process(text);
                }

                foreach (Image img in frame.Images)
                {
                    if (img.Txtr != null)
                        Process(img);
                }
            }
        }

        /// <summary>
        /// A text contributes only what Process gathers from its Body.
        /// </summary>
        public void Process(Text text)
        {
            if (text.IsActive)
            {
                Process(text.Body);
            }
        }

        /// <summary>
        /// Each image's depth is its own Z plus the Z of every parent frame (through Z_Order) and
        /// every layer on the stack; an image at Z 2 in a frame at Z 1 under one layer at Z 5 sorts
        /// at 8.
        /// </summary>
        public void Process(Image image)
        {
            if (image.IsActive)
            {
                RenderData.Add(new RenderProcessData());

                RenderData[RenderData.Count - 1].Img = image;
                RenderData[RenderData.Count - 1].Z_Pos = image.Pos.Z;
                foreach (Frame frame in image.Parent_Frames)
                {
                    Z_Order(frame);
                }
                foreach (Layer layer in Layers)
                {
                    RenderData[RenderData.Count - 1].Z_Pos += layer.Pos.Z;
                    RenderData[RenderData.Count - 1].Layers.Add(layer);
                }

                // The image's current animation is added to Animations_to_Render unless it is
                // already listed there.
                if (image.CurrentAnimation != null)
                {
                    if (Scene_Manager.Animations_2D.Animations_to_Render.Contains(image.CurrentAnimation) == false)
                    {
                        Scene_Manager.Animations_2D.Animations_to_Render.Add(image.CurrentAnimation);
                    }
                }
            }
        }



        /// <summary>
        /// Layer opacity and color are combined with the running values. The layer's position is
        /// applied as a translation first, then scale about Pos plus Scl_Cntr, then rotation about
        /// Pos plus Rtn_Cntr, with the centers used directly as offsets.
        /// </summary>
        public void Transform(ImageRender img, GameFrame.Nodes.Layer layer)
        {
            img.Opacity = Tool.OfPercent_Int(layer.Opacity, img.Opacity);
            img.Color_R = Tool.OfPercent_Int(layer.Color.r, img.Color_R);
            img.Color_G = Tool.OfPercent_Int(layer.Color.g, img.Color_G);
            img.Color_B = Tool.OfPercent_Int(layer.Color.b, img.Color_B);

            img.Pos.Z = 0;

            img.Rtn_Mat = Matrix.CreateTranslation(-(layer.Pos + layer.Rtn_Cntr))
                * Matrix.CreateRotationZ(layer.Rtn.Z)
                * Matrix.CreateTranslation(layer.Pos + layer.Rtn_Cntr);

            img.Scl_Mat = Matrix.CreateTranslation(-(layer.Pos + layer.Scl_Cntr))
                * Matrix.CreateScale(layer.Scl)
                * Matrix.CreateTranslation(layer.Pos + layer.Scl_Cntr);

            img.Final_Mat *= Matrix.CreateTranslation(layer.Pos) * Matrix.Multiply(img.Scl_Mat, img.Rtn_Mat);
        }

        /// <summary>
        /// Works as the layer overload does, then recurses into the frame's parent frames so outer
        /// frames are applied after inner ones.
        /// </summary>
        public void Transform(ImageRender img, GameFrame.Nodes.Frame frame)
        {
            img.Opacity = Tool.OfPercent_Int(frame.Opacity, img.Opacity);
            img.Color_R = Tool.OfPercent_Int(frame.Color.r, img.Color_R);
            img.Color_G = Tool.OfPercent_Int(frame.Color.g, img.Color_G);
            img.Color_B = Tool.OfPercent_Int(frame.Color.b, img.Color_B);

            img.Pos.Z = 0;

            img.Rtn_Mat = Matrix.CreateTranslation(-(frame.Pos + frame.Rtn_Cntr))
                * Matrix.CreateRotationZ(frame.Rtn.Z)
                * Matrix.CreateTranslation(frame.Pos + frame.Rtn_Cntr);

            img.Scl_Mat = Matrix.CreateTranslation(-(frame.Pos + frame.Scl_Cntr))
                * Matrix.CreateScale(frame.Scl)
                * Matrix.CreateTranslation(frame.Pos + frame.Scl_Cntr);

            img.Final_Mat *= Matrix.CreateTranslation(frame.Pos) * Matrix.Multiply(img.Scl_Mat, img.Rtn_Mat);

            foreach (Frame new_frame in frame.Parent_Frames)
            {
                Transform(img, new_frame);
            }
        }

        /// <summary>
        /// Resets Final_Mat from the image alone. Position, rotation and scale centers are derived
        /// from the cel size through Tool.OfPercent_Int, and Pos is shifted back by the amount
        /// derived from Pos_Cntr. Only Z rotation is used. Final_Mat holds scale then rotation
        /// about points offset from Pos; the move to Pos itself comes from the Draw position.
        /// </summary>
        public void Transform(ImageRender img, GameFrame.Nodes.Elements.Image image)
        {
            img.Opacity = Tool.OfPercent_Int(image.Opacity, img.Opacity);
            img.Color_R = Tool.OfPercent_Int(image.Color.r, img.Color_R);
            img.Color_G = Tool.OfPercent_Int(image.Color.g, img.Color_G);
            img.Color_B = Tool.OfPercent_Int(image.Color.b, img.Color_B);

            img.Pos.X = image.Pos.X - Tool.OfPercent_Int(image.Pos_Cntr.X, img.Width);
            img.Pos.Y = image.Pos.Y - Tool.OfPercent_Int(image.Pos_Cntr.Y, img.Height);
            img.Pos.Z = 0;

            img.Rtn_Cntr.X = Tool.OfPercent_Int(image.Rtn_Cntr.X, img.Width);
            img.Rtn_Cntr.Y = Tool.OfPercent_Int(image.Rtn_Cntr.Y, img.Height);
            img.Rtn = image.Rtn.Z;

            img.Scl_Cntr.X = Tool.OfPercent_Int(image.Scl_Cntr.X, img.Width);
            img.Scl_Cntr.Y = Tool.OfPercent_Int(image.Scl_Cntr.Y, img.Height);
            img.Scl.X = image.Scl.X;
            img.Scl.Y = image.Scl.Y;

            img.Rtn_Mat = Matrix.CreateTranslation(-(img.Pos + img.Rtn_Cntr))
                * Matrix.CreateRotationZ(img.Rtn)
                * Matrix.CreateTranslation(img.Pos + img.Rtn_Cntr);

            img.Scl_Mat = Matrix.CreateTranslation(-(img.Pos + img.Scl_Cntr))
                * Matrix.CreateScale(img.Scl)
                * Matrix.CreateTranslation(img.Pos + img.Scl_Cntr);

            img.Final_Mat = Matrix.Multiply(img.Scl_Mat, img.Rtn_Mat);
        }

        /// <summary>
        /// Camera steps, in order: move everything by -View.Pos; scale about the View's Scl_Cntr
        /// point by Scl plus Zoom (Scl 1 with Zoom 0.5 gives 1.5); fit View to Screen by scaling
        /// with the Screen-to-View size ratio about the Pos_Cntr point (Screen 600 wide over View
        /// 300 gives 2); then rotate about View.Pos plus Rtn_Cntr.
        /// </summary>
        public void Transform(ImageRender img, Camera camera)
        {
            img.Opacity = Tool.OfPercent_Int(camera.Opacity, img.Opacity);
            img.Color_R = Tool.OfPercent_Int(camera.Color.r, img.Color_R);
            img.Color_G = Tool.OfPercent_Int(camera.Color.g, img.Color_G);
            img.Color_B = Tool.OfPercent_Int(camera.Color.b, img.Color_B);

            Vector3 scl_amt = Vector3.Zero;
            Vector3 scl_cntr = Vector3.Zero;

            img.Final_Mat *= Matrix.CreateTranslation(-(camera.View.Pos));

            scl_cntr.X = Tool.OfPercent_Int(camera.View.Scl_Cntr.X, camera.View.Width);
            scl_cntr.Y = Tool.OfPercent_Int(camera.View.Scl_Cntr.Y, camera.View.Height);
            scl_cntr.Z = 0;

            scl_amt.X = camera.View.Scl.X + camera.View.Zoom;
            scl_amt.Y = camera.View.Scl.Y + camera.View.Zoom;


            img.Scl_Mat = Matrix.CreateTranslation(-scl_cntr)
                * Matrix.CreateScale(scl_amt)
                * Matrix.CreateTranslation(scl_cntr);

            img.Final_Mat *= img.Scl_Mat;


            //Because we're scaling from within the Camera's screen, we need to make sure
            //that the camera properly scales on-screen.
            scl_cntr.X = Tool.OfPercent_Int(camera.View.Pos_Cntr.X, camera.View.Width);
            scl_cntr.Y = Tool.OfPercent_Int(camera.View.Pos_Cntr.Y, camera.View.Height);
            scl_cntr.Z = 0;

            // The float cast keeps the ratio from being cut by integer division.
            scl_amt.X = (float)camera.Screen.Width / camera.View.Width;
            scl_amt.Y = (float)camera.Screen.Height / camera.View.Height;


            img.Scl_Mat = Matrix.CreateTranslation(-scl_cntr)
                * Matrix.CreateScale(scl_amt)
                * Matrix.CreateTranslation(scl_cntr);

            img.Final_Mat *= img.Scl_Mat;


            img.Rtn_Mat = Matrix.CreateTranslation(-(camera.View.Pos + camera.View.Rtn_Cntr))
                * Matrix.CreateRotationZ(camera.View.Rtn.Z)
                * Matrix.CreateTranslation(camera.View.Pos + camera.View.Rtn_Cntr);

            img.Final_Mat *= img.Rtn_Mat;
        }

        /// <summary>
        /// Adds this frame's Z, and recursively that of every frame above it, to the newest
        /// RenderData entry, which Process(Image) has just added.
        /// </summary>
        public void Z_Order(Frame frame)
        {
            RenderData[RenderData.Count - 1].Z_Pos += frame.Pos.Z;
            foreach (Frame new_frame in frame.Parent_Frames)
            {
                Z_Order(new_frame);
            }
        }
    }


    /// <summary>
    /// Working values for one image while it is drawn, built by the Transform calls: tint and
    /// opacity as 0-255 ints, the source cel size, draw position, and the matrices multiplied into
    /// Final_Mat.
    /// </summary>
    public class ImageRender
    {
        public int Opacity;
        public int Color_R;
        public int Color_G;
        public int Color_B;

        public int Width;
        public int Height;
        public Vector3 Pos;

        public float Rtn;
        public Vector3 Rtn_Cntr;

        public Vector3 Scl;
        public Vector3 Scl_Cntr;

        public Matrix Pos_Mat = new Matrix();
        public Matrix Rtn_Mat = new Matrix();
        public Matrix Scl_Mat = new Matrix();
        public Matrix Final_Mat = new Matrix();

        public ImageRender()
        {
            // Full white and opaque are the starting values that each level then combines with its
            // own settings.
            Opacity = 255;
            Color_R = 255;
            Color_G = 255;
            Color_B = 255;
            Pos = Vector3.Zero;

            Rtn = 0.0f;
            Rtn_Cntr = Vector3.Zero;

            Scl = Vector3.Zero;
            Scl_Cntr = Vector3.Zero;

            Width = 0;
            Height = 0;
        }
    }
}
