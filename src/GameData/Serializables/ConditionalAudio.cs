/*
 * Runs the UpdateAudio of the first Conditional whose value matches the current value of a named
 * global state. A state value that matches no Conditional runs nothing.
 */
using WELRENIX.Input;
using WELRENIX.Save;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace WELRENIX.GameData.Serializables
{
	public class ConditionalAudio : Action
	{
		[XmlElement("ID")]
		public string GlobalStateID;
		[XmlElement("Condition")]
		public List<Conditional> Conditions = new List<Conditional>();

		public override void Execute(InteractionData interactionData)
		{
			GlobalState state = SaveSystem.Instance.GetGlobalState(GlobalStateID);

			foreach (Conditional conditional in Conditions)
			{
				if (conditional.StateValue == state.Value)
				{
					conditional.Behavior.Execute(interactionData);
					// Stops at the first match, so a later Conditional with the same value never
					// runs.
					break;
				}
			}
		}

		public override List<string> SanityCheck()
		{
			List<string> messages = new List<string>();

			// This message is added on every check, whatever the fields hold.
			messages.Add("ConditionalAudio - This Action is deprecated or undefined");

			return messages;
		}
    }

	public class Conditional
	{
		[XmlAttribute("value")]
		public string StateValue;
		[XmlElement("UpdateAudio")]
		public UpdateAudio Behavior;
	}}
