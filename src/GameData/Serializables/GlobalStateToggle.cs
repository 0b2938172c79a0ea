using WELRENIX.Input;
using WELRENIX.Save;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace WELRENIX.GameData.Serializables
{
    public class GlobalStateToggle : Action
    {
        public string Name;

        /// <summary>
        /// Any value other than "on", including null, becomes "on".
        /// </summary>
        public override void Execute(InteractionData interactionData)
        {
            GlobalState global = SaveSystem.Instance.GetGlobalState(Name);
            if (global != null)
            {
				// toggle value
                if (global.Value == "on")
                {
                    global.Value = "off";
                }
                else
				{
					global.Value = "on";
				}
            }
        }

		/// <summary>
		/// Always reports itself as deprecated, under the label "AddItem".
		/// </summary>
		public override List<string> SanityCheck()
		{
			List<string> messages = new List<string>();

			messages.Add("AddItem - This Action is deprecated or undefined");

			return messages;
		}
    }
}
