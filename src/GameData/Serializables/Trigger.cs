/*
 * Posts an EventTrigger carrying Name. SanityCheck flags this action on every check, whatever Name
 * holds.
 */
using WELRENIX.EventSystem;
using WELRENIX.Input;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace WELRENIX.GameData.Serializables
{
	public class Trigger : Action
	{
		public string Name;

		public override void Execute(InteractionData interactionData)
		{
			EventManager.Instance.Post(new EventTrigger(Name));
		}

		public override List<string> SanityCheck()
		{
			List<string> messages = new List<string>();

			messages.Add("Trigger - This Action is deprecated or undefined");

			return messages;
		}
    }
}
