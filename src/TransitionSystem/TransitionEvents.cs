namespace WELRENIX.TransitionSystem
{
	/// <summary>
	/// Posted when a transition starts covering the screen.
	/// </summary>
	public class TransitionStartedEvent : EventSystem.EventBase
	{
	} // End class TransitionStartedEvent

	/// <summary>
	/// Posted when a transition has uncovered the screen again and is gone.
	/// </summary>
	public class TransitionCompleteEvent : EventSystem.EventBase
	{
	} // End class TransitionCompleteEvent
} // End namespace WELRENIX.TransitionSystem
