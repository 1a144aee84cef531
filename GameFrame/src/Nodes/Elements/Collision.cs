/*
 * Base collision element that can register itself in a Layer's collision list and keep its own
 * list of related collisions. Unlike Image, it keeps no record of the layers it joins, so it must
 * be removed from each layer separately.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework.Graphics;
using GameFrame.Nodes.Elements.Collisions;


namespace GameFrame.Nodes.Elements
{
    public class Collision : Element
    {
        public List<Collision> Collisions = new List<Collision>();

        public Collision() { }

        public void Add_to_Layer(Layer layer)
        {
            if (!layer.Collisions.Contains(this))
            {
                layer.Collisions.Add(this);
            }
        }
        public void Remove_From_Layer(Layer layer)
        {
            layer.Collisions.Remove(this);
        }
        public void Add_Collision(Collision element)
        {
            // Duplicates are skipped, and the link is one-way: element does not get this added to
            // its list.
            if (!this.Collisions.Contains(element))
            {
                this.Collisions.Add(element);
            }
        }
        public void Remove_Collision(Collision element)
        {
            this.Collisions.Remove(element);
        }
    }
}
