/*
 * Drawable element wrapping a texture with opacity, tint color and an optional current animation.
 * It keeps two-way links with the layers, frames and cameras that list it and with its animations.
 * Each add or remove call updates both the container's list and the image's matching Parent_ list,
 * which is what lets Remove_From_All detach it everywhere. Playback calls are forwarded to
 * CurrentAnimation, which must be set first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using GameFrame.Nodes.Devices;
using GameFrame.Nodes.Elements.Images;

namespace GameFrame.Nodes.Elements
{
    public class Image : Element
    {
        public float Opacity;

        public Texture2D Txtr;

        public GameFrame.Nodes.Elements.Images.Animation CurrentAnimation;

        public List<Animation> Animations = new List<Animation>();
        public COLOR Color = new COLOR();

        public List<Layer> Parent_Layers = new List<Layer>();
        public List<Frame> Parent_Frames = new List<Frame>();
        public List<Camera> Parent_Cameras = new List<Camera>();

        public Image(Texture2D texture)
        {
            this.Txtr = texture;
            // The image starts at full opacity, with all three color channels at 1.
            this.Opacity = 1.0f;
            this.Color.r = 1.0f;
            this.Color.g = 1.0f;
            this.Color.b = 1.0f;
            // With no animation set, the playback methods below throw NullReferenceException until
            // Set_Animation is called.
            this.CurrentAnimation = null;
        }
        /// <summary>
        /// Does not add the animation to Animations. Any Animation instance may be assigned.
        /// </summary>
        public void Set_Animation(Animation animation)
        {
            this.CurrentAnimation = animation;
        }
        /// <summary>
        /// Sets only CurrentFrame, unlike Animation.Set_Frame, which also moves StopFrame.
        /// </summary>
        public void Set_Frame(int frame)
        {
            this.CurrentAnimation.CurrentFrame = frame;
        }
        public void Play()
        {
            this.CurrentAnimation.Play();
        }
        public void Loop()
        {
            this.CurrentAnimation.Loop();
        }
        public void Pause()
        {
            this.CurrentAnimation.Pause();
        }
        public void Resume()
        {
            this.CurrentAnimation.Resume();
        }
        public void Stop()
        {
            this.CurrentAnimation.Stop();
        }
        public void Add_to_Layer(Layer layer)
        {
            // The duplicate check reads only the layer's list, so Parent_Layers gains the layer
            // exactly when the layer gains the image.
            if (!layer.Images.Contains(this))
            {
                layer.Images.Add(this);
                this.Parent_Layers.Add(layer);
            }
        }
        public void Remove_From_Layer(Layer layer)
        {
            layer.Images.Remove(this);
            this.Parent_Layers.Remove(layer);
        }
        public void Add_to_Frame(Frame frame)
        {
            if (!frame.Images.Contains(this))
            {
                frame.Images.Add(this);
                this.Parent_Frames.Add(frame);
            }
        }
        public void Remove_From_Frame(Frame frame)
        {
            frame.Images.Remove(this);
            this.Parent_Frames.Remove(frame);
        }
        public void Add_to_Camera(Camera camera)
        {
            if (!camera.Images.Contains(this))
            {
                camera.Images.Add(this);
                this.Parent_Cameras.Add(camera);
            }
        }
        public void Remove_From_Camera(Camera camera)
        {
            camera.Images.Remove(this);
            this.Parent_Cameras.Remove(camera);
        }
        /// <summary>
        /// Each parent list is copied to an array first, because removing from a List while
        /// enumerating it with foreach throws.
        /// </summary>
        public void Remove_From_All()
        {
            Layer[] layers = this.Parent_Layers.ToArray();
            foreach (Layer layer in layers)
            {
                layer.Images.Remove(this);
                this.Parent_Layers.Remove(layer);
            }

            Frame[] frames = this.Parent_Frames.ToArray();
            foreach (Frame frame in frames)
            {
                frame.Images.Remove(this);
                this.Parent_Frames.Remove(frame);
            }

            Camera[] cameras = this.Parent_Cameras.ToArray();
            foreach (Camera camera in cameras)
            {
                camera.Images.Remove(this);
                this.Parent_Cameras.Remove(camera);
            }
        }
        public void Add_Animation(Animation animation)
        {
            // Makes the same two-sided link as Animation.Add_to_Image, but from the image's side.
            if (!this.Animations.Contains(animation))
            {
                this.Animations.Add(animation);
                animation.Parent_Images.Add(this);
            }
        }
        public void Remove_Animation(Animation animation)
        {
            this.Animations.Remove(animation);
            animation.Parent_Images.Remove(this);
        }
    }
}
