/*
 * Posts a named GUI message with zero, one or two string parameters, picking the Post overload by
 * which parameters are set.
 */
using WELRENIX.GUI;
using WELRENIX.Input;

namespace WELRENIX.GameData.Serializables
{
    public class PostGuiMessage : Action
    {
        public string Name; // Name of the GUI Message
        public string Parameter1 = null; // Parameter 1
        public string Parameter2 = null; // Parameter 2

        public override void Execute(InteractionData interactionData)
        {
            // A null Parameter1 means no parameters are sent, even if Parameter2 is set.
            if (Parameter1 == null)
            {
                GuiManager.Instance.Post(Name);
            }
            else
            {
                string targetID = GetTargetID(interactionData, null);

                // "#instance" becomes the target ID; e.g. "#instance_page" for target "book" gives
                // "book_page".
                string param1 = Parameter1.Replace("#instance", targetID);

                if (Parameter2 == null)
                {
                    GuiManager.Instance.Post<string>(Name, param1);
                }
                else
                {
                    string param2 = Parameter2.Replace("#instance", targetID);
                    GuiManager.Instance.Post<string, string>(Name, param1, param2);
                }
            }
        }
    }
}
