/*
 * Removes the resolved scene item through its own Remove method. When no scene item matches, it
 * logs an error naming the target ID.
 */
using WELRENIX.GameData.Serializables;
using WELRENIX.Input;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace WELRENIX.GameData.Serializables
{
    public class RemoveItem : Action
    {
        [XmlElement("ID")]
        public string ItemID = string.Empty;

        public override void Execute(InteractionData interactionData)
        {
            string targetID = GetTargetID(interactionData, ItemID);
            // Only items found as WelrenixSceneItem are removed; the result is held as the base
            // WelrenixItem.
            Main.WelrenixItem item = GetTargetWelrenixItem<Main.WelrenixSceneItem>(targetID);

            if (item != null)
            {
                item.Remove();
            }
            else
            {
                Debugger.LogFormat(Debugger.Severity.Error, "Attempt to remove invalid item - ID = {0}", targetID);
            }
        }

		public override List<string> SanityCheck()
		{
			List<string> messages = new List<string>();

			// This message is added on every check, whatever ItemID holds, so every use of this
			// action is flagged.
			messages.Add("RemoveItem - This Action is deprecated or undefined");

			return messages;
		}
    }
}
