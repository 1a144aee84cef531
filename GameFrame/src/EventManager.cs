/*
 * Runs a list of Events each frame by calling Check on each in order, then applies queued
 * additions and removals, so effects can add or remove events, including their own, without
 * disturbing the loop.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameFrame
{
    public class EventManager
    {
        public bool IsActive;

        public List<Event> Events = new List<Event>();
        public List<Event> Events_to_Remove = new List<Event>();
        public List<Event> Events_to_Add = new List<Event>();

        public EventManager()
        {
            this.IsActive = true;
        }
        public void Update()
        {
            // While inactive, no events are checked and queued changes wait.
            if (IsActive)
            {
                foreach (Event e in this.Events)
                {
                    e.Check();
                }

                // New events are first checked on the following Update. Adds precede removes, as
                // in Event.Check.
                foreach (Event e in this.Events_to_Add)
                {
                    this.Events.Add(e);
                }

                foreach (Event e in this.Events_to_Remove)
                {
                    this.Events.Remove(e);
                }

                this.Events_to_Add.Clear();
                this.Events_to_Remove.Clear();
            }
        }
        public void Add_Event(Event _event)
        {
            if (!this.Events.Contains(_event) && !this.Events_to_Add.Contains(_event))
            {
                this.Events_to_Add.Add(_event);
            }
        }
        public void Remove_Event(Event _event)
        {
            this.Events_to_Remove.Add(_event);
        }
    }
}
