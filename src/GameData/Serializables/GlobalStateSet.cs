/*
 * Overwrites a named global state's value with the Value text. An unknown Name changes nothing at
 * run time and is reported by SanityCheck.
 */
using WELRENIX.Input;
using WELRENIX.Save;
using System.Collections.Generic;

namespace WELRENIX.GameData.Serializables
{
    public class GlobalStateSet : Action
    {
        public string Name;
        public string Value;

        public override void Execute(InteractionData interactionData)
        {
            GlobalState global = SaveSystem.Instance.GetGlobalState(Name);
            if (global != null)
            {
                // The new text is not checked, so any string is stored, including null.
                global.Value = Value;
            }
        }

        public override List<string> SanityCheck()
        {
            List<string> messages = new List<string>();

            if (SaveSystem.Instance.GetGlobalState(Name) == null)
                messages.Add("GlobalStateSet - GlobalState " + Name + " not found.");

            return messages;
        }
    }
}
