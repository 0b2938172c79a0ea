/*
 * Event carrying only a trigger name, set by the constructor and still writable through
 * TriggerName.
 */
using WELRENIX.EventSystem;
using UnityEngine;

namespace WELRENIX.GameData
{
	public class EventTrigger : EventBase
	{
		string m_triggerName;
		public string TriggerName
		{
			get
			{
				return m_triggerName;
			}

			set
			{
				m_triggerName = value;
			}
		}

		public EventTrigger(string name)
		{
			TriggerName = name;
		}
	}
}
