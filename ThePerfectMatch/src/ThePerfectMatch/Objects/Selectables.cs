/*
 * Holds a menu's entries and the indexes of the current and the previous entry; Selector reads
 * both to place the titles and to swap attached content.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using GameFrame;
namespace ThePerfectMatch.Objects
{
    /// <summary>
    /// Ordered list with a wrapping cursor. Moves are limited to one per 500ms by Delay_Timer,
    /// which goes back to zero at its limit.
    /// </summary>
    public class Selectables
    {
        public List<Selection> Selections = new List<Selection>();

        public int CurrentSelection;
        public int PreviousSelection;

        public Timer Delay_Timer;
       
        public Selectables(Scene scene, Selection[] selections)
        {
            Delay_Timer = new Timer(scene.Time_Manager);
            Delay_Timer.Set_Limit(new TimeSpan(0, 0, 0, 0, 500));
            Delay_Timer.OnLimitReach = LimitAction.No_Action;
            // Stopped at zero, so the first move is taken at once.
            Delay_Timer.Stop();

            foreach (Selection selection in selections)
            {
                Selections.Add(selection);
            }
        }

        public void Set_PreviousSelection_to_CurrentSelection()
        {
            PreviousSelection = CurrentSelection;
        }

        public void Move_Plus()
        {
            if (Delay_Timer.Get_Time() == TimeSpan.Zero)
            {                   
                // Saved before moving, so callers can still reach the entry being left.
                PreviousSelection = CurrentSelection;

                CurrentSelection += 1;

                // With five entries, 4 wraps to 0; Move_Minus takes 0 to 4.
                if (CurrentSelection > Selections.Count -1)
                {
                    CurrentSelection = 0;
                }

                Delay_Timer.Play();
            }        
        }

        public void Move_Minus()
        {
            if (Delay_Timer.Get_Time() == TimeSpan.Zero)
            {                                  
                PreviousSelection = CurrentSelection;

                CurrentSelection -= 1;

                if (CurrentSelection < 0)
                {
                    // With an empty list this yields -1.
                    CurrentSelection = Selections.Count - 1;
                }

                Delay_Timer.Play();
            }                
        }
    }
}
