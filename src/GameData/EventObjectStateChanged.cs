/*
 * Packages one object's state transition as an event: its ID, the state it left, the state it
 * entered and a duration, filled in by the constructor and writable afterwards through its
 * properties.
 */
using UnityEngine;

namespace WELRENIX.GameData
{
    public class EventObjectStateChanged : EventSystem.EventBase
    {
        private string m_ObjectId;
        private string m_OldState;
        private string m_NewState;
        /// <summary>
        /// Stored exactly as given, with no unit or range check.
        /// </summary>
        private float m_Duration;
        public string ObjectID
        {
            get => m_ObjectId; 
            set => m_ObjectId = value; 
        }
        public string OldState
        {
            get => m_OldState;
            set => m_OldState = value;
        }
        public string NewState
        {
            get => m_NewState;
            set => m_NewState = value;
        }

        public float Duration
        {
            get => m_Duration;
            set => m_Duration = value;
        }

        /// <summary>
        /// Arguments pass through the setters unchecked, so null strings are kept as null.
        /// </summary>
        public EventObjectStateChanged(string id, string oldstate, string newState, float duration)
        {
            ObjectID = id;
            OldState = oldstate;
            NewState = newState;
            Duration = duration;
        }
    }
}
