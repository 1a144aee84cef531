/*
 * One menu entry: a title GuiAction, plus content panels that Selector pops in while the entry is
 * current.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using GameFrame;

namespace ThePerfectMatch.Objects
{
    public class Selection
    {
        public bool Selected;

        public GuiAction Title;
        public bool IsSelectable = true;
        public List<GuiAction> AttachedContent = new List<GuiAction>();

        public Selection(GuiAction title)
        {
            Title = title;
        }

        public void Add_Content(GuiAction content)
        {
            // Content starts hidden and is stored only once, even if it is passed again.
            content.Img.IsActive = false;
            if (AttachedContent.Contains(content) == false)
            {
                AttachedContent.Add(content);
            }
        }

        public void Set_Title_Text(string text)
        {
        }
    }
}
