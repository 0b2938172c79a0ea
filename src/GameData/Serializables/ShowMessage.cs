using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;
using WELRENIX.GUI;
using WELRENIX.Input;
using WELRENIX.Utility;

namespace WELRENIX.GameData.Serializables
{
	/// <summary>
	/// Shows one of its messages, picked at random, as item text; with no message it shows a
	/// default message of the case DefaultCase.
	/// </summary>
	public class ShowMessage : Action
	{
		[XmlElement("Message")]
		public List<string> Messages = new List<string>();
		public string DefaultCase = string.Empty;
		/// <summary>
		/// Whether the text also goes into the record of messages.
		/// </summary>
		public bool ShowInRecord = true;

		public override void Execute(InteractionData interactionData)
		{
			string text;
			if (Messages.Count > 0)
				text = Messages[Random.Range(0, Messages.Count)];
			else
				text = DefaultStringGenerator.Instance.GetMessage(DefaultCase, GetTargetName(interactionData));

			if (!string.IsNullOrEmpty(text))
				GuiManager.Instance.Post<string, bool>(GuiMessages.ShowItemText, text, ShowInRecord);
		}

		/// <summary>
		/// The name of the target's current state, which the default message names.
		/// </summary>
		private string GetTargetName(InteractionData interactionData)
		{
			string targetID = GetTargetID(interactionData);
			ObjectState state = targetID == interactionData.SecondaryItem ? interactionData.SecondaryCurrentState : interactionData.PrimaryCurrentState;
			return state != null ? state.Name : targetID;
		}
	}
}
