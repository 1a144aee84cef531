/*
 * Lays out a Selectables list as a moving strip of four titles and swaps each entry's attached
 * content when the selection changes. Move_Plus and Move_Minus update the list, restart
 * Change_Timer in the matching direction and rebuild the four-entry window in
 * Set_Shown_Selections. The UpdateSelections event then places those titles along the X, Y, scale
 * and z paths every frame. Two more events run in turn: HideAttachedContent pops out the old
 * entry's content, then arms ShowAttachedContent to pop in the new entry's content.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using GameFrame;
using GameFrame.Nodes;

namespace ThePerfectMatch.Objects
{
    public class Selector
    {
        public Selectables Selection_List;
        public GuiAction Body;
        private GuidedPoint[] X_Path;
        private GuidedPoint[] Y_Path;
        private GuidedPoint[] Scale_Path;
        private GuidedPoint[] Zorder_Path;

        /// <summary>
        /// Drives the slide: the step is its time over its 500 ms limit, held at the limit once
        /// reached.
        /// </summary>
        private Timer Change_Timer;

        /// <summary>
        /// The window of four entries that Update_Selections places, starting one or two entries
        /// before the current one.
        /// </summary>
        public Selection[] Shown_Selections = new Selection[4];

        public Frame Body_Frame = new Frame();
        public Frame Selections_Frame = new Frame();
        public Frame Attachments_Frame = new Frame();

        public enum AttachmentState
        {
            Idle,
            Hid,
            Shown,
        };

        /// <summary>
        /// Starts at Idle, the enum's default, until content is first hidden or shown.
        /// </summary>
        public AttachmentState Attachment_State;

        /// <summary>
        /// Refreshed each frame by Update_Selections; false while Change_Timer is active, and false
        /// until that first update runs.
        /// </summary>
        private bool CanMove;
        /// <summary>
        /// Chooses where the window starts, since after a plus move the current entry sits one slot
        /// further along.
        /// </summary>
        private bool Moving_Plus;

        private Event UpdateSelections;
        private Event HideAttachedContent;
        private Event ShowAttachedContent;

        /// <summary>
        /// The titles sit in Selections_Frame and their content in Attachments_Frame, both inside
        /// Body. The current entry's content pops in at once.
        /// </summary>
        public Selector(OptionsData settings, Scene scene, Layer parent_layer, Selectables selections)
        {
            Selection_List = selections;
            Body_Frame.Add_Frame(Selections_Frame);
            Body_Frame.Add_Frame(Attachments_Frame);
            Body = new GuiAction(settings, scene, parent_layer, Body_Frame);
            foreach (Selection selection in selections.Selections)
            {
                Selections_Frame.Add_Frame(selection.Title.General_Frame);
                foreach (GuiAction content in selection.AttachedContent)
                {
                    Attachments_Frame.Add_Frame(content.General_Frame);
                }
            }

            // A row through the middle, the current entry largest and in front; menus may set
            // their own X, Y and scale paths.
            X_Path = new GuidedPoint[] { new GuidedPoint(-400, 0, 0, 0), new GuidedPoint(400, 100, 0, 0) };
            Y_Path = new GuidedPoint[] { new GuidedPoint(0, 0, 0, 0), new GuidedPoint(0, 100, 0, 0) };
            Scale_Path = new GuidedPoint[] { new GuidedPoint(.5f, 0, 0, 0), new GuidedPoint(1, 50, 0, 0), new GuidedPoint(.5f, 50, 0, 0) };
            Zorder_Path = new GuidedPoint[] { new GuidedPoint(0, 0, 0, 0), new GuidedPoint(1, 50, 0, 0), new GuidedPoint(0, 50, 0, 0) };

            Change_Timer = new Timer(scene.Time_Manager);
            Change_Timer.Set_Limit(new System.TimeSpan(0, 0, 0, 0, 500));
            Change_Timer.OnLimitReach = LimitAction.Hold;

            UpdateSelections = new Event();
            UpdateSelections.Add_Effect(Update_Selections);
            UpdateSelections.Add_to_Manager(scene.Event_Manager);
            HideAttachedContent = new Event();
            HideAttachedContent.Add_Effect(Hide_AttachedContent);
            HideAttachedContent.Add_to_Manager(scene.Event_Manager);
            ShowAttachedContent = new Event();
            ShowAttachedContent.Add_Effect(Show_AttachedContent);
            // Stays off until Hide_AttachedContent has cleared the old content.
            ShowAttachedContent.IsActive = false;
            ShowAttachedContent.Add_to_Manager(scene.Event_Manager);

            // Builds the first window with Moving_Plus false, so the current entry is in slot 1.
            Set_Shown_Selections();
        }

        /// <summary>
        /// Runs every frame. The shown entries sit at path points -1 to 3 (0 to 100% of the
        /// paths, so the current entry is at 50%) and slide one point while Change_Timer runs:
        /// it counts up on a plus move and down on a minus move. A new move waits for the slide.
        /// </summary>
        private void Update_Selections()
        {
            CanMove = !Change_Timer.IsActive;
            float step = Tool.GetMilliseconds(Change_Timer.Get_Time()) / Tool.GetMilliseconds(Change_Timer.Get_Limit());
            for (int i = 0; i < Shown_Selections.Length; i++)
            {
                // With step 0 the slots sit at 25, 50, 75 and 100%; with step 1 they sit at 0, 25,
                // 50 and 75%, so slot 2 reaches the centre.
                float percent = (i + 1 - step) / 4;
                Frame title = Shown_Selections[i].Title.General_Frame;
                title.Pos.X = Tool.Path(percent, X_Path);
                title.Pos.Y = Tool.Path(percent, Y_Path);
                title.Pos.Z = Tool.Path(percent, Zorder_Path);
                title.Scl.X = title.Scl.Y = Tool.Path(percent, Scale_Path);
            }
        }

        public void Set_Shown_Selections()
        {
            foreach (Selection selection in Selection_List.Selections)
            {
                // Only the titles in the window are drawn.
                selection.Title.Img.IsActive = false;
            }
            int MovingAdjustment = 0;
            if (Moving_Plus)
            {
                MovingAdjustment = 1;
            }

            // With five entries and current 3 after a plus move, the window starts at 3 - 1 - 1 =
            // 1 and holds 1, 2, 3, 4. The old entry 2, in slot 1, is at the centre while the step
            // is 0, and the new entry 3, in slot 2, reaches it when the step is 1.
            int SelectionIndex = Selection_List.CurrentSelection - 1;
            if (SelectionIndex < 0)
            {
                SelectionIndex = Selection_List.Selections.Count + SelectionIndex;
            }

            SelectionIndex = SelectionIndex - MovingAdjustment;
            // Current 1 after a plus move gives 0 - 1, which wraps to the last entry.
            if (SelectionIndex < 0)
            {
                SelectionIndex = Selection_List.Selections.Count - 1;
            }
                                                
            for (int i = 0; i < Shown_Selections.Length; i++)
            {
                // Wraps past either end; five entries starting from 3 give 3, 4, 0, 1.
                if (SelectionIndex < 0)
                {
                    SelectionIndex = Selection_List.Selections.Count - 1;
                }

                if (SelectionIndex > Selection_List.Selections.Count - 1)
                {
                    SelectionIndex = 0;
                }

                Selection_List.Selections[SelectionIndex].Title.Img.IsActive = true;

                Shown_Selections[i] = Selection_List.Selections[SelectionIndex];
                SelectionIndex++;
            }
        }

        public void Move_Plus() 
        {
            // Ignored while a slide runs.
            if (CanMove)
            {
                // The list moves first, so PreviousSelection names the entry being left, whose
                // content pops out.
                Selection_List.Move_Plus();
                foreach (GuiAction content in Selection_List.Selections[Selection_List.PreviousSelection].AttachedContent)
                {
                    content.PopOut_Timer.Play();
                }
                HideAttachedContent.IsActive = true;

                Change_Timer.TimeStep = TimerAction.Increment;
                Change_Timer.Play();
                // Set before Set_Shown_Selections, which reads it.
                Moving_Plus = true;
                Set_Shown_Selections();
            }
        }

        public void Move_Minus()
        {
            if (CanMove)
            { 
                Selection_List.Move_Minus();
                foreach (GuiAction content in Selection_List.Selections[Selection_List.PreviousSelection].AttachedContent)
                {
                    content.PopOut_Timer.Play();
                }
                HideAttachedContent.IsActive = true;

                // Counting down takes the step toward 0. Current 1 after a minus move gives the
                // window 0, 1, 2, 3: the old entry 2, in slot 2, is at the centre while the step
                // is 1, and entry 1, in slot 1, reaches the centre at step 0.
                Change_Timer.TimeStep = TimerAction.Decrement;
                Change_Timer.Play();
                Moving_Plus = false;
                Set_Shown_Selections();
            }
        }

        public void Set_X_Path(GuidedPoint[] path)
        {
            // Read every frame by Update_Selections, so a new path applies from the next frame.
            X_Path = path;
        }

        public void Set_Y_Path(GuidedPoint[] path)
        {
            Y_Path = path;
        }

        public void Set_Scale_Path(GuidedPoint[] path)
        {
            Scale_Path = path;
        }

        public void Add_Selection(Selection selection)
        {
            // Changes only the list; the window follows at the next Set_Shown_Selections.
            Selection_List.Selections.Add(selection);
        }

        public void Remove_Selection(Selection selection)
        {
            Selection_List.Selections.Remove(selection);
        }

        public void Show_AttachedContent()
        {
            // Runs each frame while its event is active, popping in the current entry's content; a
            // piece reaching PoppedIn switches the event off and marks the state Shown.
            foreach (GuiAction content in Selection_List.Selections[Selection_List.CurrentSelection].AttachedContent)
            {
                content.Pop_In();

                if (content.Pop_State == GuiAction.PopState.PoppedIn)
                {
                    ShowAttachedContent.IsActive = false;
                    Attachment_State = Selector.AttachmentState.Shown;
                }
            }
        }

        public void Hide_AttachedContent()
        {
            // Pops out the left entry's content; a piece reaching PoppedOut is hidden, switches
            // the event off and marks the state Hid.
            foreach (GuiAction content in Selection_List.Selections[Selection_List.PreviousSelection].AttachedContent)
            {
                content.Pop_Out();

                if (content.Pop_State == GuiAction.PopState.PoppedOut)
                {
                    content.Img.IsActive = false;
                    HideAttachedContent.IsActive = false;
                    Attachment_State = Selector.AttachmentState.Hid;
                }
            }

            // An entry with no content has nothing to wait for.
            if (Selection_List.Selections[Selection_List.PreviousSelection].AttachedContent.Count == 0)
            {
                HideAttachedContent.IsActive = false;
            }

            // Once hiding is over, the current entry's content is made visible, its pop-in is
            // started, and ShowAttachedContent is armed to drive it.
            if (HideAttachedContent.IsActive == false)
            {
                ShowAttachedContent.IsActive = true;
                foreach (GuiAction content in Selection_List.Selections[Selection_List.CurrentSelection].AttachedContent)
                {
                    content.Img.IsActive = true;
                    content.PopIn_Timer.Play();
                }
            }
        }

        public void Change_Icon()
        {

        }
    }
}
