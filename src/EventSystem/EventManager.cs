using System;
using System.Collections.Generic;
using System.Linq;
using WELRENIX.Main;

namespace WELRENIX.EventSystem
{
    /// <summary>
    /// Events are utilized to make for a more decoupled system and instead of tightly
    /// coupling the message process and the destination of the processing</summary>
    public sealed class EventManager
    {
        #region Properties (4) 

        /// <summary>
        /// Created on first access to Instance and never reset.
        /// </summary>
        private static EventManager m_instance;
        private Dictionary<Type, List<System.Delegate>> m_handlers = new Dictionary<Type, List<Delegate>>();
        /// <summary>
        /// Kept sorted by dispatch time, then post order, so Update only looks at the head.
        /// </summary>
        private List<IEvent> m_events = new List<IEvent>();

        private float LastPostTime = 0;
        /// <summary>
        /// Counts posts made under the current Time.time value. It gives events a tie-breaker,
        /// because List.Sort is not stable.
        /// </summary>
        private int EventsPostedThisFrame = 0;

        #endregion Properties 

        #region Constructors (1) 

        private EventManager() { }

        #endregion Constructors 

        #region Delegates and Events (1) 

        // Delegates (1) 

        public delegate void EventDelegate<T>(T theEvent);

        #endregion Delegates and Events 

        #region Methods (4) 

        // Public Methods (8) 

        public static EventManager Instance
        {
            get
            {
                if (m_instance == null)
                {
                    m_instance = new EventManager();
                    // Because the pump is registered here, queued events are only delivered once
                    // Instance has been touched.
                    Updater.Instance.AddDelegate(m_instance.Update);
                }

                return m_instance;
            }
        }

        private void Update()
        {
            // The check below is strict, so an event posted with no delay goes out on a later
            // frame. Example: posted at Time.time 3.0 it is stamped 3.0 and dispatched once
            // Time.time exceeds 3.0.
            if (m_events != null && m_events.Count > 0)
            {
                // If events count is greater than zero, send to all delegates
                while (m_events[0].DispatchTimeStamp < UnityEngine.Time.time)
                {
                    IEvent current = m_events[0];
                    m_events.RemoveAt(0);

                    DispatchEvent(current);

                    // Needed because the loop condition indexes m_events[0]. Events that handlers
                    // post during dispatch are picked up in this loop if they are already due.
                    if (m_events.Count == 0) break;
                }
            }
        }

        /// <summary>
        /// Pass in an object that implements IEvent and cast it to that event type.
        /// IE: EventManager.Instance.Subscribe((AddCourieredBuildQueue val) => this.OnAddCourieredBuildQueue(val));
        /// After this delegate is triggered, it won't be triggered again until <see cref="Post"/> is called for that specific event type.
        /// </summary>
        public void Subscribe<T>(EventDelegate<T> handler) where T : class, IEvent
        {
            if (m_handlers != null)
            {
                try
                {
                    Type t = typeof(T);

                    if (!m_handlers.ContainsKey(t))
                    {
                        m_handlers.Add(t, new List<Delegate>());
                    }

                    // A repeat registration is refused and logged, so each handler is called at
                    // most once per event.
                    if (m_handlers[t].Contains(handler))
                    {
                        throw new Exception("The EventDelegate handler is already registered to that event."); // Managed in catch block
                    }

                    m_handlers[t].Add(handler);
                }
                catch (Exception e)
                {
                    Debugger.LogFormat(Debugger.Severity.Error, "Failed to subscribe target {0} for event type {1}. Exception: {2}.", handler.Target, typeof(T), e.Message);
                }
            }
        }

        /// <summary>
        /// Removes the passed in <see cref="EventDelegate"/> object from the IEvent type
        /// </summary>
        public void Unsubscribe<T>(EventDelegate<T> handler) where T : class, IEvent
        {
            if (m_handlers != null && m_handlers.Count > 0)
            {
                try
                {
                    Type t = typeof(T);

                    if (m_handlers.ContainsKey(t))
                    {
                        List<Delegate> handlers = m_handlers[t];
                        foreach (Delegate i in m_handlers[t])
                        {
                            // Delegates made from the same method on the same instance compare
                            // equal, so a fresh method-group delegate finds the one Subscribe
                            // stored.
                            if (i.Equals(handler))
                            {
                                handlers.Remove(handler);
                                // Leaving right after Remove stops the foreach from advancing over
                                // the modified list, which would throw.
                                break;
                            }
                        }

                        // For cleanup
                        if (handlers.Count == 0) m_handlers.Remove(t);
                    }
                }
                catch (Exception e)
                {
                    Debugger.LogFormat(Debugger.Severity.Error, "Failed to unsubscribe target {0} for event type {1}. Exception: {2}.", handler.Target, typeof(T), e.Message);
                }
            }
        }

        /// <summary>
        /// Generically handles any object that <see cref="IEvent"/> type.
        /// IE: Post(new OnMessageReceived());
        /// </summary>
        public void Post(IEvent eventToPost)
        {
            Post(eventToPost, 0);
        }

        /// <summary>
        /// User specified time in seconds until event dispatch
        /// IE: Post(new OnMessageReceived(), 1.2f)
        /// </summary>
        /// <param name="eventToPost"></param>
        /// <param name="secondsUntilPost"></param>
        public void Post(IEvent eventToPost, float secondsUntilPost)
        {
            if (eventToPost == null) return;

            // Determine when to execute event. Utilize User-specified timestamp
            float currentTime = UnityEngine.Time.time;

            if (LastPostTime != currentTime)
            {
                // We're at a different frame. Reset the frame accumulator
                EventsPostedThisFrame = 0;
                LastPostTime = currentTime;
            }

            // Calculate the seconds until dispatch
            float eventTime = currentTime + (secondsUntilPost > 0 ? secondsUntilPost : 0);

            try
            {
                // Set preliminary time stamps
                eventToPost.PostTimeStamp = currentTime;
                // Negative delays are clamped to zero. Example: Time.time 10.0 with a 1.5 s delay
                // gives a stamp of 11.5, and two posts in one frame get FramePostOrder 0 and 1.
                eventToPost.DispatchTimeStamp = eventTime;

                // Track the different event ordering - Accounts for time differentials in sorted list
                eventToPost.FramePostOrder = EventsPostedThisFrame;
                EventsPostedThisFrame++;

                m_events.Add(eventToPost);
                // Re-sorts the whole list on each post, ordering by dispatch stamp and then
                // FramePostOrder.
                m_events.Sort(new TimeStampComparer());
            }
            catch (ArgumentException e)
            {
                Debugger.LogFormat(Debugger.Severity.Error, "Failed to queue event {0}. Exception: {1}. Attempting to queue again.", eventToPost, e.Message);
            }
        }

        public void PostImmediately(IEvent eventToPost)
        {
            if (eventToPost == null) return;

            eventToPost.PostTimeStamp = UnityEngine.Time.time;
            eventToPost.DispatchTimeStamp = UnityEngine.Time.time;
            // Skips the queue and its ordering, and handlers run on the caller's stack before this
            // returns.
            DispatchEvent(eventToPost);
        }

        // Private Methods (1) 

        void DispatchEvent(IEvent eventToDispatch)
        {
            Type eventType = eventToDispatch.GetType();

            if (m_handlers != null && m_handlers.Count > 0)
            {
                // Lookup uses the exact runtime type, so a handler subscribed under a base type or
                // interface does not receive the event. The copy taken below lets handlers
                // subscribe or unsubscribe during dispatch.
                if (m_handlers.ContainsKey(eventType))
                {
                    // List of plugins to execute for this current event; one that throws is
                    // logged, and the rest still get the event.
                    foreach (Delegate del in m_handlers[eventType].ToArray())
                    {
                        try
                        {
                            del.DynamicInvoke(eventToDispatch);
                        }
                        catch (Exception e)
                        {
                            // DynamicInvoke wraps a handler's exception in a
                            // TargetInvocationException, so the inner exception carries the real
                            // message.
                            Exception inner = e.InnerException ?? e;
                            Debugger.LogFormat(Debugger.Severity.Error, "Failed to post event {0}. Exception: {1}. StackTrace: {2}", eventToDispatch, inner.Message, inner.StackTrace);
                        }
                    }
                }
            }
        }

        #endregion Methods 

        #region Internal Classes (1) 

        private class TimeStampComparer : IComparer<IEvent>
        {
            #region Methods (1) 

            // Public Methods (1) 

            public int Compare(IEvent x, IEvent y)
            {
                // Equal stamps fall back to FramePostOrder. That counter restarts each frame, so
                // it only orders events posted within the same frame.
                int timeCompare = x.DispatchTimeStamp.CompareTo(y.DispatchTimeStamp);

                // If within the same frame the order the events were posted is the priority, not timestamp
                if (timeCompare == 0)
                    timeCompare = x.FramePostOrder.CompareTo(y.FramePostOrder);

                return timeCompare;
            }           

            #endregion Methods 
        }

        #endregion Internal Classes 
    }
}
