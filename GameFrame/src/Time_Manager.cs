/*
 * Runs game timers off the frame clock. TimeManager.Update turns the frame's elapsed time into
 * scaled milliseconds and passes it to each active Timer it holds. A Timer registers itself with a
 * manager when built and starts paused. It counts up toward Limit or down toward zero, and on
 * passing that bound applies its LimitAction.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace GameFrame {

   /// <summary>
   /// Selector steps with Increment and Decrement, which are counting up and down.
   /// </summary>
   public enum TimerAction { CountUp, CountDown, Increment = CountUp, Decrement = CountDown }

   /// <summary>
   /// Update handles Reset, Reverse and Stop; any other member goes back to the start, paused.
   /// Clear, Hold and None stay at the limit like Stop; Rewind repeats like Reset.
   /// </summary>
   public enum LimitAction { Reset, Reverse, Stop, No_Action, Clear = Stop, Hold = Stop, None = Stop, Rewind = Reset }

   public class TimeManager {
      public bool IsActive;

      public TimeData Time;
      public List<Timer> Timers = new List<Timer>();

      public float SceneSpeed;
      public float DeltaTime;

      public TimeManager(TimeData time_data) {
         IsActive = true;
         Time = time_data;
         SceneSpeed = 1f;
      }

      /// <summary>
      /// Time.Game_Time must be set before this runs, since it is read on every call. Example: 16
      /// ms elapsed with GameSpeed 0.5 and SceneSpeed 2 gives a DeltaTime of 16.
      /// </summary>
      public void Update() {
         if (IsActive) {
            DeltaTime = (float)Time.Game_Time.ElapsedGameTime.TotalMilliseconds;
            DeltaTime *= Time.GameSpeed;
            DeltaTime *= SceneSpeed;

            // A timer that pauses itself during this pass stays in the list and is skipped from
            // the next frame on.
            foreach (Timer timer in Timers) {
               if (timer.IsActive) {
                  timer.Update(DeltaTime);
               }
            }
         }
      }
   }

   public class Timer {
      public bool IsActive;

      public float Speed;

      public TimerAction TimeStep;
      public TimeSpan Time;
      public LimitAction OnLimitReach;
      public TimeSpan Limit;

      /// <summary>
      /// Starts paused at zero, counting up to 5 seconds and wrapping at the limit; call Resume or
      /// Play to start it.
      /// </summary>
      public Timer(TimeManager time_manager) {
         IsActive = false;
         Speed = 1f;

         TimeStep = TimerAction.CountUp;
         Time = TimeSpan.Zero;
         OnLimitReach = LimitAction.Reset;
         Limit = TimeSpan.FromSeconds(5);

         Add_to_Manager(time_manager);
      }

      /// <summary>
      /// delta_time arrives in milliseconds from TimeManager and is scaled here by this timer's own
      /// Speed. Each limit branch sets Time to a boundary, so any overshoot past the bound is
      /// dropped.
      /// </summary>
      public void Update(float delta_time) {
         if (IsActive) {
            delta_time *= Speed;
            TimeSpan time_to_add;

            time_to_add = TimeSpan.FromMilliseconds(delta_time);

            if (TimeStep == TimerAction.CountDown) {
               Time = Time - time_to_add;

               // The check is strict, so landing exactly on zero triggers nothing until the next
               // step. Example: Time 10 ms with a 16 ms step gives -6 ms. Reset then jumps to
               // Limit, and Reverse restarts from zero counting up.
               if (Time < TimeSpan.Zero) {

                  if (OnLimitReach == LimitAction.Reset) {
                     Time = Limit;
                  }
                  else if (OnLimitReach == LimitAction.Reverse) {
                     Time = TimeSpan.Zero;
                     TimeStep = TimerAction.CountUp;
                  }
                  else if (OnLimitReach == LimitAction.Stop) {
                     Time = TimeSpan.Zero;
                     Pause();
                  }
                  else {
                     Time = Limit;
                     Stop();
                  }
               }
            }
            else {
               Time = Time + time_to_add;

               // Example: Limit 5 s, Time 4.99 s and a 16 ms step give 5.006 s. Reset wraps to
               // zero, Reverse pins to 5 s and counts down, and Stop pins to 5 s and pauses.
               if (Time > Limit) {

                  if (OnLimitReach == LimitAction.Reset) {
                     Time = TimeSpan.Zero;
                  }
                  else if (OnLimitReach == LimitAction.Reverse) {
                     Time = Limit;
                     TimeStep = TimerAction.CountDown;
                  }
                  else if (OnLimitReach == LimitAction.Stop) {
                     Time = Limit;
                     Pause();
                  }
                  else {
                     Time = TimeSpan.Zero;
                     Pause();
                  }
               }
            }
         }
      }

      /// <summary>
      /// The guard keeps a timer in a manager's list once. A timer added to several managers is
      /// updated by each of them.
      /// </summary>
      public void Add_to_Manager(TimeManager manager) {
         if (!manager.Timers.Contains(this)) {
            manager.Timers.Add(this);
         }
      }

      public void Remove_From_Manager(TimeManager manager) {
         manager.Timers.Remove(this);
      }

      /// <summary>
      /// Clamps into the range zero to Limit. With Limit 5 s, Set_Time of 7 s stores 5 s and -1 s
      /// stores zero.
      /// </summary>
      public void Set_Time(TimeSpan time) {
         this.Time = time;

         if (this.Time < TimeSpan.Zero) {
            this.Time = TimeSpan.Zero;
         }

         if (this.Time > Limit) {
            this.Time = Limit;
         }
      }

      public TimeSpan Get_Time() {
         return Time;
      }

      /// <summary>
      /// Time is not re-clamped here. A count-up timer whose Time now exceeds the new limit takes
      /// its limit branch on the next Update.
      /// </summary>
      public void Set_Limit(TimeSpan limit) {
         Limit = limit;
      }

      public TimeSpan Get_Limit() {
         return Limit;
      }

      /// <summary>
      /// Both TimeManager.Update and Timer.Update check IsActive, so a paused timer keeps its Time
      /// unchanged.
      /// </summary>
      public void Pause() {
         IsActive = false;
      }

      public void Resume() {
         IsActive = true;
      }

      /// <summary>
      /// Moves to the start of the current direction, zero when counting up and Limit when counting
      /// down, without changing whether the timer runs. Stop does the same then pauses, and Play
      /// does it then resumes.
      /// </summary>
      public void Reset() {
         if (TimeStep == TimerAction.CountUp) {
            Set_Time(TimeSpan.FromSeconds(0));
         }
         else {
            Set_Time(Limit);
         }
      }

      public void Stop() {
         if (TimeStep == TimerAction.CountUp) {
            Set_Time(TimeSpan.FromSeconds(0));
         }
         else {
            Set_Time(Limit);
         }
         Pause();
      }

      public void Play() {
         if (TimeStep == TimerAction.CountUp) {
            Set_Time(TimeSpan.FromSeconds(0));
         }
         else {
            Set_Time(Limit);
         }
         Resume();
      }
   }
}
