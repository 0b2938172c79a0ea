using WELRENIX.EventSystem;
using WELRENIX.GUI;
using WELRENIX.Input;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace WELRENIX.GameData.Serializables
{
	/// <summary>
	/// Takes the item off the body part: posts the equip event with no item name.
	/// </summary>
	public class UnEquipItem : Action
	{
		[XmlElement("ID")]
		public string ItemID = string.Empty;
		public string BodyPart;

		public override void Execute(InteractionData interactionData)
		{
			string targetID = GetTargetID(interactionData, ItemID);

			GuiManager.Instance.Post<string, float>(GuiMessages.ForceShowUIObjectTimed, "thyself", 5f); //Force the thyself window to show
			EventManager.Instance.Post(new EventItemEquip(targetID, BodyPart));
		}

		public override List<string> SanityCheck()
		{
			List<string> messages = new List<string>();

			// Only a named item is checked against the saved instances; an empty ItemID always
			// passes.
			if (!string.IsNullOrEmpty(ItemID) && Main.ItemManager.Instance.GetInstanceData(ItemID) == null)
				messages.Add("UnEquipItem - Item " + ItemID + " not found.");

			return messages;
		}
	}
}
