/*
 * Flips a named global state between "on" and "off". An unknown Name changes nothing at run time
 * and is reported by SanityCheck.
 */
using WELRENIX.Input;
using WELRENIX.Save;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace WELRENIX.GameData.Serializables
{
    public class GlobalStateToggle : Action
    {
        public string Name;

        public override void Execute(InteractionData interactionData)
        {
            GlobalState global = SaveSystem.Instance.GetGlobalState(Name);
            if (global != null)
            {
				// toggle value
                if (global.Value == "on")
                {
                    // The comparison is exact and case-sensitive, so only "on" becomes "off". Any
                    // other value, such as "ON", empty or "off", becomes "on".
                    global.Value = "off";
                }
                else
				{
					global.Value = "on";
				}
            }
        }

		public override List<string> SanityCheck()
		{
			List<string> messages = new List<string>();

			if (SaveSystem.Instance.GetGlobalState(Name) == null)
				messages.Add("GlobalStateToggle - GlobalState " + Name + " not found.");

			return messages;
		}
    }
}
