/*
 * Action that adds an item to the inventory under Category, once the target ID is found to name an
 * item instance whose static item also exists.
 */
using WELRENIX.Input;
using WELRENIX.Main;
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

namespace WELRENIX.GameData.Serializables
{
	public class AddInventoryItem : Action
	{
		[XmlElement("ID")] 
		public string ItemID = string.Empty;  //Either an instance ID or static ID is ok
		public string Category = "default";

		public AddInventoryItem()
		{
		}

		public AddInventoryItem(string itemID, string category = "default")
		{
			ItemID = itemID;
			Category = category;
		}

		public override void Execute(InteractionData interactionData)
		{
			// An empty ItemID falls back to the interaction's primary or secondary item.
			string itemID = GetTargetID (interactionData, ItemID);

			ItemInstance item = ItemManager.Instance.GetInstanceData (itemID);

			// Both lookups must succeed; a missing instance or static definition only logs an
			// error and adds nothing.
			Item staticItem = item != null ? ItemManager.Instance.GetItem (item.StaticID) : null;

			//Make sure the item is valid first (to catch catastrophic errors)
			if (staticItem == null)
			{
				Debugger.LogFormat (Debugger.Severity.Error, "Failed to add inventory Item with id {0}. Make sure it is a defined item.", itemID);
			}
			else
				InventoryManager.Instance.AddItem (itemID, Category);
		}

		public override List<string> SanityCheck()
		{
			List<string> errors = new List<string> ();
			// The ID is checked with GetItemFromInstanceID rather than the lookups Execute uses.
			// An empty ItemID is skipped because it resolves at run time.
			string[] checkIDs = new string[] { ItemID };
			foreach(string id in checkIDs)
				if (!string.IsNullOrEmpty (id) && ItemManager.Instance.GetItemFromInstanceID (id) == null)
                    errors.Add("AddInventoryItem - Item " + id + " not found.");
			return errors;
		}
	}
}
