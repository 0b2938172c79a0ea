/*
 * Action that adds Amount to the UseCount of an item instance, found by ItemID or, when ItemID is
 * empty, by the interaction's target.
 */
using WELRENIX.Input;
using WELRENIX.Main;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace WELRENIX.GameData.Serializables
{
	public class AddUseCount : Action
	{
		[XmlElement("ID")]
		public string ItemID = string.Empty;  //Either an instance ID or static ID is ok
		public int Amount = 0;
		public override void Execute(InteractionData interactionData)
		{
			string itemID = GetTargetID (interactionData, ItemID);
			ItemInstance item = ItemManager.Instance.GetInstanceData (itemID);

			if (item != null)
			{
				// No bounds are applied: UseCount 3 with Amount -5 becomes -2, and the default
				// Amount of 0 changes nothing.
				item.UseCount += Amount;
			}
			else
			{
				Debugger.LogFormat ( Debugger.Severity.Error, "Attempt to change UseCount of invalid object - TargetID = {0}",itemID);
			}
		}

		public override List<string> SanityCheck()
		{
			List<string> errors = new List<string> ();
			// An empty ItemID is skipped because the target then resolves at run time.
			string[] checkIDs = new string[] { ItemID };
			foreach(string id in checkIDs)
				if (!string.IsNullOrEmpty (id) && ItemManager.Instance.GetInstanceData (id) == null)
					errors.Add("AddUseCount - Item " + id + " not found.");
			return errors;
		}
	}
}
