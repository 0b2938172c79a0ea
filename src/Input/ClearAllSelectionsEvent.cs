/*
 * Event with no data, posted on right click; AwaitingInput answers it by clearing all selections.
 */
using WELRENIX.EventSystem;

namespace WELRENIX.Input
{
	public class ClearAllSelectionsEvent : EventBase
	{
	}
}
