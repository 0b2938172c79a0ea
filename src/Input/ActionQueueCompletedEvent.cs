/*
 * Event with no data; ActionsInProgress listens for it to return to AwaitingInput.
 */
using WELRENIX.EventSystem;

namespace WELRENIX.Input
{
	public class ActionQueueCompletedEvent: EventBase
	{
	}
}
