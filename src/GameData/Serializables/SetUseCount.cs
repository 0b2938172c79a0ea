/*
 * Sets the resolved item's UseCount to Amount, which defaults to 0. When no item instance matches,
 * it logs an error naming the target ID.
 */
using WELRENIX.Input;
using WELRENIX.Main;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace WELRENIX.GameData.Serializables
{
    public class SetUseCount : Action
    {
        [XmlElement("ID")]
        public string ItemID = string.Empty;
        public int Amount = 0;

        public override void Execute(InteractionData interactionData)
        {
            string targetID = GetTargetID(interactionData, ItemID);

            ItemInstance item = ItemManager.Instance.GetInstanceData(targetID);

            if (item != null)
            {
                // Overwrites rather than adds; any integer is accepted, including negatives.
                item.UseCount = Amount;
            }
            else
            {
                Debugger.LogFormat(Debugger.Severity.Error, "Attempt to change UseCount of invalid object - TargetID = {0}", targetID);
            }
        }

        public override List<string> SanityCheck()
        {
            List<string> messages = new List<string>();

            // An empty ItemID is not looked up, so SanityCheck passes it.
            if (!string.IsNullOrEmpty(ItemID) && ItemManager.Instance.GetInstanceData(ItemID) == null)
                messages.Add("SetUseCount - Item " + ItemID + " not found.");

            return messages;
        }
    }
}
