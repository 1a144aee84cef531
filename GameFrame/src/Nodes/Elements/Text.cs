using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;
using GameFrame.Nodes.Elements.Images;

namespace GameFrame.Nodes.Elements
{
    /// <summary>
    /// A line of bitmap-font text. The font sheet is a grid of equal cells in the order of the
    /// character chart; each character of the text becomes an Image showing its cell, laid out
    /// left to right in Body, with the new-line character starting the next row.
    /// </summary>
    public class Text : Element
    {
        public Texture2D Sheet;
        public Frame Body = new Frame();

        public List<Layer> Parent_Layers = new List<Layer>();
        public List<Frame> Parent_Frames = new List<Frame>();

        /// <summary>
        /// Added to each cell's width between characters; negative draws them tighter.
        /// </summary>
        public float H_Padding;

        char NewLine = '\n';
        string Chart = "";
        int Rows = 1;

        public Text(Texture2D sheet)
        {
            Sheet = sheet;
        }

        public void Set_CharacterChart(char new_line, string chart, int rows)
        {
            NewLine = new_line;
            Chart = chart;
            Rows = rows;
        }

        /// <summary>
        /// Characters missing from the chart leave a blank cell.
        /// </summary>
        public void Set_Text(string text)
        {
            foreach (Image glyph in Body.Images.ToArray())
            {
                Body.Remove_Image(glyph);
            }
            if (Chart.Length == 0)
            {
                return;
            }

            int columns = (Chart.Length + Rows - 1) / Rows;
            int width = Sheet.Width / columns;
            int height = Sheet.Height / Rows;
            float x = 0;
            float y = 0;

            foreach (char c in text)
            {
                if (c == NewLine)
                {
                    x = 0;
                    y += height;
                    continue;
                }
                int index = Chart.IndexOf(c);
                if (index >= 0)
                {
                    Animation cell = new Animation();
                    cell.Add_Frameset(new Frameset(0, 0, columns * width, Rows * height, columns, Rows));
                    cell.Set_Frame(index + 1);

                    Image glyph = new Image(Sheet);
                    glyph.Set_Animation(cell);
                    glyph.Pos.X = x;
                    glyph.Pos.Y = y;
                    Body.Add_Image(glyph);
                }
                x += width + H_Padding;
            }
        }
    }
}
