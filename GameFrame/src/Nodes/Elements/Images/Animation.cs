/*
 * Playback state for an image animation built from framesets. It tracks the current and stop
 * frames, speed, direction and four mode flags. Its methods only set these fields, and nothing
 * here advances CurrentFrame. FrameCount is kept as the total cel count of the attached framesets,
 * and links to images and framesets are two-way.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameFrame.Nodes.Elements.Images
{
    public class Animation
    {
        public int CurrentFrame;
        public int FrameCount;
        public int StopFrame;

        public float Speed;

        public bool Reverse;

        public bool Playing;
        public bool Looping;
        public bool Paused;
        public bool Stopped;

        public List<Image> Parent_Images = new List<Image>();
        public List<Frameset> Framesets = new List<Frameset>();

        public Animation()
        {
            // Starts stopped at frame 1 with no frames.
            this.CurrentFrame = 1;
            this.FrameCount = 0;
            this.StopFrame = 1;

            this.Speed = 1.0f;

            this.Reverse = false;

            this.Playing = false;
            this.Looping = false;
            this.Paused = false;
            this.Stopped = true;
        }

        /// <summary>
        /// Moves the current frame and the stop frame together.
        /// </summary>
        public void Set_Frame(int frame)
        {
            this.CurrentFrame = frame;
            this.StopFrame = frame;
        }
        /// <summary>
        /// Play and Loop are exclusive modes, and each one clears Paused and Stopped.
        /// </summary>
        public void Play()
        {
            this.Playing = true;
            this.Looping = false;
            this.Paused = false;
            this.Stopped = false;
        }
        public void Loop()
        {
            this.Playing = false;
            this.Looping = true;
            this.Paused = false;
            this.Stopped = false;
        }
        public void Pause()
        {
            // Pause and Resume only toggle Paused and leave the mode flags as they are.
            this.Paused = true;
        }
        public void Resume()
        {
            this.Paused = false;
        }
        public void Stop()
        {
            this.Playing = false;
            this.Looping = false;
            this.Paused = false;
            this.Stopped = true;
        }
        public void Add_to_Image(Image image)
        {
            if (!image.Animations.Contains(this))
            {
                image.Animations.Add(this);
                this.Parent_Images.Add(image);
            }
        }
        public void Remove_From_Image(Image image)
        {
            image.Animations.Remove(this);
            this.Parent_Images.Remove(image);
        }
        public void Add_Frameset(Frameset frameset)
        {
            if (!this.Framesets.Contains(frameset))
            {
                this.Framesets.Add(frameset);
                // Each frameset adds its whole grid of cels, so a 4 by 2 frameset adds 8.
                this.FrameCount += frameset.Cels_X * frameset.Cels_Y;
                frameset.Parent_Animations.Add(this);
            }
        }
        public void Remove_Frameset(Frameset frameset)
        {
            // The guard keeps FrameCount from dropping for a frameset that was never added.
            if (this.Framesets.Contains(frameset))
            {
                this.Framesets.Remove(frameset);
                this.FrameCount -= frameset.Cels_X * frameset.Cels_Y;
                frameset.Parent_Animations.Remove(this);
            }
        }
    }
}
