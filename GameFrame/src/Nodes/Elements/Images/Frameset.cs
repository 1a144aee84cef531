/*
 * Describes a rectangular grid of sprite cels and links it to animations. Joining an animation
 * appends the frameset, raises the animation's FrameCount by the cel count and records the
 * animation in Parent_Animations; leaving reverses those steps.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameFrame.Nodes.Elements.Images
{
    /// <summary>
    /// A grid of sprite cels from Start to End in the texture, with Cels_X by Cels_Y cells.
    /// </summary>
    public class Frameset
    {
        public int Start_X;
        public int Start_Y;
        public int End_X;
        public int End_Y;
        public int Cels_X;
        public int Cels_Y;

        public List<Animation> Parent_Animations = new List<Animation>();

        public Frameset()
        {
            this.Start_X = 0;
            this.Start_Y = 0;
            this.End_X = 0;
            this.End_Y = 0;
            this.Cels_X = 0;
            this.Cels_Y = 0;
        }
        public Frameset(int start_x, int start_y, int end_x, int end_y, int cels_x, int cels_y)
        {
            this.Start_X = start_x;
            this.Start_Y = start_y;
            this.End_X = end_x;
            this.End_Y = end_y;
            this.Cels_X = cels_x;
            this.Cels_Y = cels_y;
        }
        /// <summary>
        /// Like Animation.Add_Frameset, this adds the frameset's cels to the animation's FrameCount.
        /// </summary>
        public void Add_to_Animation(Animation animation)
        {
            if (!animation.Framesets.Contains(this))
            {
                animation.Framesets.Add(this);
                // Adds Cels_X times Cels_Y, so a 4 by 2 grid adds 8. Removal subtracts the product
                // of the values current at that time, so both must stay unchanged while linked.
                animation.FrameCount += this.Cels_X * this.Cels_Y;
                this.Parent_Animations.Add(animation);
            }
        }
        public void Remove_From_Animation(Animation animation)
        {
            // FrameCount drops only if the frameset was actually in the list, so a repeated
            // removal changes nothing there. Parent_Animations is updated either way.
            if (animation.Framesets.Remove(this))
                animation.FrameCount -= this.Cels_X * this.Cels_Y;
            this.Parent_Animations.Remove(animation);
        }
    }
}
