/*
 * Collects positioned debug text lines during a frame and draws them all in one SpriteBatch pass
 * on request. Callers queue lines with Add_Data, and Display draws every queued line and then
 * empties the queue, so a line must be added again each frame to stay on screen.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using System.Collections.Generic;

namespace GameFrame
{
    public class Debugger
    {

        public bool IsActive;

        /// <summary>
        /// Debug lines waiting to be drawn; the list is
        /// cleared after each Display.
        /// </summary>
        public List<DebuggerInfo> Info = new List<DebuggerInfo>();


        public Debugger()
        {
            IsActive = true;
        }

        public void Display(SceneManager scene_manager)
        {
            if (IsActive && Info != null)
            {
                // The content manager caches assets it has loaded, so Display calls after the
                // first reuse the same font.
                SpriteFont font = scene_manager.Game_Data.Content_Manager.Load<SpriteFont>("System/Arial");

                scene_manager.Game_Data.Sprite_Batch.Begin();

                foreach (DebuggerInfo info in Info)
                {
                    // Desc and Data are joined with no separator, so any spacing between label and
                    // value must be part of Desc.
                    string display = info.Desc + info.Data;
                    // The black copy is drawn first, one pixel right and down, so it shows as a
                    // drop shadow under the white copy drawn next.
                    scene_manager.Game_Data.Sprite_Batch.DrawString(
                        font,
                        display,
                        new Vector2(info.Pos.X + 1, info.Pos.Y + 1),
                        Color.Black);

                    scene_manager.Game_Data.Sprite_Batch.DrawString(
                        font,
                        display,
                        info.Pos,
                        Color.White);
                }

                scene_manager.Game_Data.Sprite_Batch.End();
                Info.Clear();
            }
        }

        public void Add_Data(string desc, string data, float x_pos, float y_pos)
        {
            Info.Add(new DebuggerInfo(desc, data, x_pos, y_pos));
        }
    }

    public class DebuggerInfo
    {
        public string Desc;
        public string Data;
        public Vector2 Pos = Vector2.Zero;

        public DebuggerInfo(string desc, string data, float x_pos, float y_pos)
        {
            Desc = desc;
            Data = data;
            Pos.X = x_pos;
            Pos.Y = y_pos;
        }
    }
}
