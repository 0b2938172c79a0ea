/*
 * Removes the resolved target item from the inventory. The call is skipped when the target ID is
 * null or empty.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using WELRENIX.Input;
using WELRENIX.Main;

namespace WELRENIX.GameData.Serializables
{
    public class RemoveInventoryItem : Action
    {
        [XmlElement("ID")]
        public string ItemID = string.Empty;

        public RemoveInventoryItem() { }
        public RemoveInventoryItem(string id) { ItemID = id; }

        public override void Execute(InteractionData interactionData)
        {
            string targetID = GetTargetID(interactionData, ItemID);
            if (!string.IsNullOrEmpty(targetID))
            {
                InventoryManager.Instance.RemoveItem(targetID);
            }
        }

        public override List<string> SanityCheck()
        {
            List<string> messages = new List<string>();

            // An empty ItemID is not checked. This lookup uses GetItemFromInstanceID rather than
            // the GetInstanceData used by the other item checks here.
            if (!string.IsNullOrEmpty(ItemID) && ItemManager.Instance.GetItemFromInstanceID(ItemID) == null)
                messages.Add("RemoveInventoryItem - Item " + ItemID + " not found.");

            return messages;
        }
    }
}
