/*
 * Action that passes a new EventCancelActions to the event manager's PostImmediately; it ignores
 * the interaction data.
 */
using WELRENIX.EventSystem;

namespace WELRENIX.GameData.Serializables
{
	public class CancelActions : Action 
	{
		public override void Execute (WELRENIX.Input.InteractionData interactionData)
		{
			EventManager.Instance.PostImmediately(new EventCancelActions());
		}
		
	}
}
