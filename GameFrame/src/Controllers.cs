/*
 * Tracks up to four gamepads and answers button and stick queries for them. ControllerManager
 * builds one Controller per player slot at construction, and each Update polls every slot's
 * connection state so that the Controllers list holds just the pads found connected.
 * Pressed_Start, Pressed_A and Pressed_B search only that list. Every Controller query reads a
 * fresh GamePad state for its slot and reports the current level, held or released, rather than a
 * change since the last frame, so a held button answers true on every call.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace GameFrame {
   /// <summary>
   /// The four Controller objects are created once and reused, so the same instance comes back into
   /// the list when a pad reconnects and a returned Controller stays valid.
   /// </summary>
   public class ControllerManager {
      /// <summary>
      /// When false, Update skips polling and the Controllers list keeps whatever membership it
      /// last had.
      /// </summary>
      public bool IsActive;

      public Controller Controller_1;
      public Controller Controller_2;
      public Controller Controller_3;
      public Controller Controller_4;

      /// <summary>
      /// Holds the controllers found connected at the last active Update, in the order they were
      /// first found, not by player slot. Example: if pad Two connects a frame before pad One, the
      /// list reads Controller_2, Controller_1, and the Pressed_ searches check Two first.
      /// </summary>
      public List<Controller> Controllers = new List<Controller>();

      /// <summary>
      /// Starts active with an empty Controllers list; nothing is added until the first Update.
      /// </summary>
      public ControllerManager() {
         IsActive = true;

         Controller_1 = new Controller(PlayerIndex.One);
         Controller_2 = new Controller(PlayerIndex.Two);
         Controller_3 = new Controller(PlayerIndex.Three);
         Controller_4 = new Controller(PlayerIndex.Four);
      }

      /// <summary>
      /// Call once per frame before the Pressed_ queries. Each slot is handled the same way. A
      /// connected pad is added unless already present, so repeated frames add no duplicates. A
      /// disconnected pad is removed, and List.Remove just returns false when the item is absent. A
      /// pad that drops and returns is appended at the end of the list.
      /// </summary>
      public void Update() {
         if (IsActive) {
            GamePadState Gpad_1 = GamePad.GetState(PlayerIndex.One);
            if (Gpad_1.IsConnected) {
               if (!this.Controllers.Contains(Controller_1)) {
                  Controllers.Add(Controller_1);
               }
            }
            else {
               Controllers.Remove(Controller_1);
            }

            GamePadState Gpad_2 = GamePad.GetState(PlayerIndex.Two);
            if (Gpad_2.IsConnected) {
               if (!this.Controllers.Contains(Controller_2)) {
                  Controllers.Add(Controller_2);
               }
            }
            else {
               Controllers.Remove(Controller_2);
            }

            GamePadState Gpad_3 = GamePad.GetState(PlayerIndex.Three);
            if (Gpad_3.IsConnected) {
               if (!this.Controllers.Contains(Controller_3)) {
                  Controllers.Add(Controller_3);
               }
            }
            else {
               Controllers.Remove(Controller_3);
            }

            GamePadState Gpad_4 = GamePad.GetState(PlayerIndex.Four);
            if (Gpad_4.IsConnected) {
               if (!this.Controllers.Contains(Controller_4)) {
                  Controllers.Add(Controller_4);
               }
            }
            else {
               Controllers.Remove(Controller_4);
            }
         }
      }

      /// <summary>
      /// Returns the first controller in list order whose Start is held right now, or null when
      /// none is held or no pad is connected, so callers must check for null. Because it tests the
      /// held state, it keeps returning that controller on each frame the button stays down.
      /// </summary>
      public Controller Pressed_Start() {
         foreach (Controller controller in Controllers) {
            if (controller.Start_Down()) {
               return controller;
            }
         }
         return null;
      }

      /// <summary>
      /// Same search as Pressed_Start for the A button; with two pads holding A, the one earlier in
      /// Controllers wins.
      /// </summary>
      public Controller Pressed_A() {
         foreach (Controller controller in Controllers) {
            if (controller.A_Down()) {
               return controller;
            }
         }
         return null;
      }

      /// <summary>
      /// Same search for B; on an empty list it returns null without polling any pad.
      /// </summary>
      public Controller Pressed_B() {
         foreach (Controller controller in Controllers) {
            if (controller.B_Down()) {
               return controller;
            }
         }
         return null;
      }
   }

   /// <summary>
   /// Wraps one player slot. No method caches state: each calls GamePad.GetState(Index) itself, so
   /// two queries in one frame can see different readings if the pad changes between them.
   /// </summary>
   public class Controller {
      public bool IsActive;

      /// <summary>
      /// Fixed at construction to the slot passed in; every query reads this slot.
      /// </summary>
      public PlayerIndex Index;

      /// <summary>
      /// A stick direction counts as pressed only when its axis value, which runs from -1 to 1,
      /// passes beyond plus or minus this value. The constructor sets it to 0.3.
      /// </summary>
      float Dead_Zone;

      public Controller(PlayerIndex index) {
         IsActive = true;

         Index = index;
         Dead_Zone = 0.3f;
      }

      /// <summary>
      /// Each button's _Down and _Up pair are opposites, but each one is taken from its own state
      /// read.
      /// </summary>
      public bool Start_Down() {
         return GamePad.GetState(Index).IsButtonDown(Buttons.Start);
      }

      public bool Start_Up() {
         return GamePad.GetState(Index).IsButtonUp(Buttons.Start);
      }

      public bool Back_Down() {
         return GamePad.GetState(Index).IsButtonDown(Buttons.Back);
      }

      public bool Back_Up() {
         return GamePad.GetState(Index).IsButtonUp(Buttons.Back);
      }

      public bool A_Down() {
         return GamePad.GetState(Index).IsButtonDown(Buttons.A);
      }

      public bool A_Up() {
         return GamePad.GetState(Index).IsButtonUp(Buttons.A);
      }

      public bool B_Down() {
         return GamePad.GetState(Index).IsButtonDown(Buttons.B);
      }

      public bool B_Up() {
         return GamePad.GetState(Index).IsButtonUp(Buttons.B);
      }

      public bool X_Down() {
         return GamePad.GetState(Index).IsButtonDown(Buttons.X);
      }

      public bool X_Up() {
         return GamePad.GetState(Index).IsButtonUp(Buttons.X);
      }

      public bool Y_Down() {
         return GamePad.GetState(Index).IsButtonDown(Buttons.Y);
      }

      public bool Y_Up() {
         return GamePad.GetState(Index).IsButtonUp(Buttons.Y);
      }

      public bool LeftShoulder_Down() {
         return GamePad.GetState(Index).IsButtonDown(Buttons.LeftShoulder);
      }

      public bool LeftShoulder_Up() {
         return GamePad.GetState(Index).IsButtonUp(Buttons.LeftShoulder);
      }

      public bool RightShoulder_Down() {
         return GamePad.GetState(Index).IsButtonDown(Buttons.RightShoulder);
      }

      public bool RightShoulder_Up() {
         return GamePad.GetState(Index).IsButtonUp(Buttons.RightShoulder);
      }

      /// <summary>
      /// The trigger is tested as a digital button through the Buttons flag, not by comparing the
      /// analog trigger value.
      /// </summary>
      public bool LeftTrigger_Down() {
         return GamePad.GetState(Index).IsButtonDown(Buttons.LeftTrigger);
      }

      public bool LeftTrigger_Up() {
         return GamePad.GetState(Index).IsButtonUp(Buttons.LeftTrigger);
      }

      public bool RightTrigger_Down() {
         return GamePad.GetState(Index).IsButtonDown(Buttons.RightTrigger);
      }

      public bool RightTrigger_Up() {
         return GamePad.GetState(Index).IsButtonUp(Buttons.RightTrigger);
      }

      public bool LeftStick_Down() {
         return GamePad.GetState(Index).IsButtonDown(Buttons.LeftStick);
      }

      public bool LeftStick_Up() {
         return GamePad.GetState(Index).IsButtonUp(Buttons.LeftStick);
      }

      /// <summary>
      /// Pressed when Left.X is below -Dead_Zone. Example: X = -0.5 gives -0.5 &lt; -0.3, true; X =
      /// -0.2 gives false.
      /// </summary>
      public bool LeftThumbstickLeft_Down() {
         if (GamePad.GetState(Index).ThumbSticks.Left.X < -Dead_Zone) {
            return true;
         }
         return false;
      }

      /// <summary>
      /// Both comparisons are strict, so at X exactly -0.3 neither LeftThumbstickLeft_Down nor this
      /// method returns true.
      /// </summary>
      public bool LeftThumbstickLeft_Up() {
         if (GamePad.GetState(Index).ThumbSticks.Left.X > -Dead_Zone) {
            return true;
         }
         return false;
      }

      /// <summary>
      /// Positive Y counts as up here; Y = 0.4 returns true, Y = 0.3 does not.
      /// </summary>
      public bool LeftThumbstickUp_Down() {
         if (GamePad.GetState(Index).ThumbSticks.Left.Y > Dead_Zone) {
            return true;
         }
         return false;
      }

      public bool LeftThumbstickUp_Up() {
         if (GamePad.GetState(Index).ThumbSticks.Left.Y < Dead_Zone) {
            return true;
         }
         return false;
      }

      public bool LeftThumbstickRight_Down() {
         if (GamePad.GetState(Index).ThumbSticks.Left.X > Dead_Zone) {
            return true;
         }
         return false;
      }

      public bool LeftThumbstickRight_Up() {
         if (GamePad.GetState(Index).ThumbSticks.Left.X < Dead_Zone) {
            return true;
         }
         return false;
      }

      /// <summary>
      /// Down is Y below -Dead_Zone, e.g. Y = -0.8 returns true.
      /// </summary>
      public bool LeftThumbstickDown_Down() {
         if (GamePad.GetState(Index).ThumbSticks.Left.Y < -Dead_Zone) {
            return true;
         }
         return false;
      }

      public bool LeftThumbstickDown_Up() {
         if (GamePad.GetState(Index).ThumbSticks.Left.Y > -Dead_Zone) {
            return true;
         }
         return false;
      }

      public bool RightStick_Down() {
         return GamePad.GetState(Index).IsButtonDown(Buttons.RightStick);
      }

      public bool RightStick_Up() {
         return GamePad.GetState(Index).IsButtonUp(Buttons.RightStick);
      }

      /// <summary>
      /// The right-stick checks mirror the left-stick ones, using the same Dead_Zone on
      /// ThumbSticks.Right.
      /// </summary>
      public bool RightThumbstickLeft_Down() {
         if (GamePad.GetState(Index).ThumbSticks.Right.X < -Dead_Zone) {
            return true;
         }
         return false;
      }

      public bool RightThumbstickLeft_Up() {
         if (GamePad.GetState(Index).ThumbSticks.Right.X > -Dead_Zone) {
            return true;
         }
         return false;
      }

      public bool RightThumbstickUp_Down() {
         if (GamePad.GetState(Index).ThumbSticks.Right.Y > Dead_Zone) {
            return true;
         }
         return false;
      }

      public bool RightThumbstickUp_Up() {
         if (GamePad.GetState(Index).ThumbSticks.Right.Y < Dead_Zone) {
            return true;
         }
         return false;
      }

      public bool RightThumbstickRight_Down() {
         if (GamePad.GetState(Index).ThumbSticks.Right.X > Dead_Zone) {
            return true;
         }
         return false;
      }

      public bool RightThumbstickRight_Up() {
         if (GamePad.GetState(Index).ThumbSticks.Right.X < Dead_Zone) {
            return true;
         }
         return false;
      }

      public bool RightThumbstickDown_Down() {
         if (GamePad.GetState(Index).ThumbSticks.Right.Y < -Dead_Zone) {
            return true;
         }
         return false;
      }

      public bool RightThumbstickDown_Up() {
         if (GamePad.GetState(Index).ThumbSticks.Right.Y > -Dead_Zone) {
            return true;
         }
         return false;
      }

      /// <summary>
      /// D-pad directions are plain buttons with no dead zone.
      /// </summary>
      public bool DPadLeft_Down() {
         return GamePad.GetState(Index).IsButtonDown(Buttons.DPadLeft);
      }

      public bool DPadLeft_Up() {
         return GamePad.GetState(Index).IsButtonUp(Buttons.DPadLeft);
      }

      public bool DPadUp_Down() {
         return GamePad.GetState(Index).IsButtonDown(Buttons.DPadUp);
      }

      public bool DPadUp_Up() {
         return GamePad.GetState(Index).IsButtonUp(Buttons.DPadUp);
      }

      public bool DPadRight_Down() {
         return GamePad.GetState(Index).IsButtonDown(Buttons.DPadRight);
      }

      public bool DPadRight_Up() {
         return GamePad.GetState(Index).IsButtonUp(Buttons.DPadRight);
      }

      public bool DPadDown_Down() {
         return GamePad.GetState(Index).IsButtonDown(Buttons.DPadDown);
      }

      public bool DPadDown_Up() {
         return GamePad.GetState(Index).IsButtonUp(Buttons.DPadDown);
      }
   }
}
