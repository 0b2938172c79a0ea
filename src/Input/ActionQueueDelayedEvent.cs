/*
 * Event carrying a single HideCursor flag, which the constructor sets to true unless told
 * otherwise.
 */
using WELRENIX.EventSystem;

namespace WELRENIX.Input
{
	public class ActionQueueDelayedEvent: EventBase
	{
		bool m_hideCursor;
                
        public bool HideCursor
        {
            get { return m_hideCursor; }
            set { m_hideCursor = value; }
        }

		public ActionQueueDelayedEvent(bool hideCursor = true)
		{
			HideCursor = hideCursor;
		}
	}
}
