/*
 * Event that carries the transition which has become ready; the transition is set once at
 * construction.
 */
using UnityEngine;


namespace WELRENIX.TransitionSystem
{
	public class TransitionReadyEvent : EventSystem.EventBase
	{
		public ITransition Transition { get; private set; }

		public TransitionReadyEvent( ITransition transition )
		{
			Transition = transition;
		}
	} // End class TransitionReadyEvent
} // End namespace WELRENIX.TransitionSystem
