/*
 * Holds condition-driven events. An Event fires its effect delegates during Check when any active
 * CauseGroup has all of its causes return true, or when it has no cause groups at all, so groups
 * are ORed and the causes inside a group are ANDed. Effect additions and removals are queued and
 * applied at the end of Check, so effects can add or drop effects while the list is being
 * enumerated. Events join an EventManager in the same deferred way, and the manager calls Check on
 * each update.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameFrame
{
    /// <summary>
    /// Run when an event fires. It takes no arguments, so any state it needs must be captured.
    /// </summary>
    public delegate void EventEffect();
    /// <summary>
    /// Polled on each Check. Returning false vetoes its whole cause group.
    /// </summary>
    public delegate bool EventCause();

    public class Event
    {
        public bool IsActive;

        public string ID;

        /// <summary>
        /// Changed immediately by Add_CauseGroup and Remove_CauseGroup, not queued like effects.
        /// </summary>
        public List<CauseGroup> CauseGroups = new List<CauseGroup>();
        private List<EventEffect> Effects = new List<EventEffect>();
        
        /// <summary>
        /// Pending changes to Effects, applied after effects run so Effects is never modified while
        /// it is enumerated.
        /// </summary>
        private List<EventEffect> Effects_to_Remove = new List<EventEffect>();
        private List<EventEffect> Effects_to_Add = new List<EventEffect>();

        public Event()
        {
            this.IsActive = true;
        }
        public void Check()
        {
            // An inactive event neither fires nor applies pending effect changes, which wait until
            // the next active Check.
            if (IsActive)
            {
                bool CauseGroup_invokes;
                bool Event_invokes = false;

                foreach (CauseGroup causegroup in this.CauseGroups)
                {
                    if (causegroup.IsActive)
                    {
                        CauseGroup_invokes = true;
                        // Causes after the first false one are not called. An active group with no
                        // causes counts as satisfied.
                        foreach (EventCause cause in causegroup.Causes)
                        {
                            if (!cause())
                            {
                                CauseGroup_invokes = false;
                                break;
                            }
                        }
                        if (CauseGroup_invokes)
                        {
                            Event_invokes = true;
                            break;
                        }
                    }
                }

                // No groups means the effects fire on every Check, while groups that exist but are
                // all inactive mean no firing.
                if (Event_invokes || CauseGroups.Count == 0)
                {
                    foreach (EventEffect effect in this.Effects)
                    {
                        effect();
                    }
                }

                // Adds go before removes, so an effect queued for both before the same Check ends
                // up absent.
                foreach (EventEffect effect in this.Effects_to_Add)
                {
                    this.Effects.Add(effect);
                }

                foreach (EventEffect effect in this.Effects_to_Remove)
                {
                    this.Effects.Remove(effect);
                }

                this.Effects_to_Add.Clear();
                this.Effects_to_Remove.Clear();
            }
        }
        public void Add_to_Manager(EventManager manager)
        {
            if (!manager.Events.Contains(this) && !manager.Events_to_Add.Contains(this))
            {
                manager.Events_to_Add.Add(this);
            }
        }
        public void Remove_From_Manager(EventManager manager)
        {
            manager.Events_to_Remove.Add(this);
        }
        public void Add_CauseGroup(CauseGroup cause_group)
        {
            if (!this.CauseGroups.Contains(cause_group))
            {
                this.CauseGroups.Add(cause_group);
            }
        }
        public void Remove_CauseGroup(CauseGroup cause_group)
        {
            this.CauseGroups.Remove(cause_group);
        }
        public void Add_Effect(EventEffect effect)
        {
            // Both lists are checked so repeated calls before the next Check queue the effect
            // once. Delegates compare by target and method.
            if (!this.Effects.Contains(effect) && !this.Effects_to_Add.Contains(effect))
            {
                this.Effects_to_Add.Add(effect);
            }
        }
        public void Remove_Effect(EventEffect effect)
        {
            // Not checked, and removing an effect that is absent does nothing when applied.
            this.Effects_to_Remove.Add(effect);
        }
    }
    public class CauseGroup
    {
        public bool IsActive;

        public List<EventCause> Causes = new List<EventCause>();

        public CauseGroup()
        {
            this.IsActive = true;
        }
        public CauseGroup(EventCause[] causes)
        {
            this.IsActive = true;
            foreach (EventCause cause in causes)
            {
                if (!this.Causes.Contains(cause))
                {
                    this.Causes.Add(cause);
                }
            }
        }
        public void Add_Cause(EventCause cause)
        {
            if (!this.Causes.Contains(cause))
            {
                this.Causes.Add(cause);
            }
        }
        public void Remove_Cause(EventCause cause)
        {
            this.Causes.Remove(cause);
        }
    }
}
