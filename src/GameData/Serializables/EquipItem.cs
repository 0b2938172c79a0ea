/*
 * Equips an item on a body part by posting an EventItemEquip for the resolved target. Before that,
 * it forces the "thyself" UI object visible, passing a timing argument of 5.
 */
using WELRENIX.EventSystem;
using WELRENIX.GUI;
using WELRENIX.Input;
using System.Collections.Generic;
using System.Xml.Serialization;


namespace WELRENIX.GameData.Serializables
{
    public class EquipItem : Action
    {
        [XmlElement("ID")]
        public string ItemID = string.Empty;
        public string BodyPart;
        public string ItemName;

        public override void Execute(InteractionData interactionData)
        {
            string targetID = GetTargetID(interactionData, ItemID);

            GuiManager.Instance.Post<string, float>(GuiMessages.ForceShowUIObjectTimed, "thyself", 5f); //Force the thyself window to show
            // BodyPart and ItemName are passed on unchanged; only the item ID is resolved.
            EventManager.Instance.Post(new EventItemEquip(targetID, BodyPart, ItemName));
        }

        public override List<string> SanityCheck()
        {
            List<string> messages = new List<string>();

            if (!string.IsNullOrEmpty(ItemID) && Main.ItemManager.Instance.GetInstanceData(ItemID) == null)
                messages.Add("EquipItem - Item " + ItemID + " not found.");

            return messages;
        }
    }
}
