/*
 * Asks HintManager for a hint and shows it as item text with the flag true. A null or empty hint
 * only logs a warning.
 */
using WELRENIX.GUI;
using WELRENIX.Input;
using WELRENIX.Main;

namespace WELRENIX.GameData.Serializables
{
    public class ShowHint : Action
    {
        public override void Execute(InteractionData interactionData)
        {
            string hintText = HintManager.Instance.GetHint();
            if (!string.IsNullOrEmpty(hintText))
                GuiManager.Instance.Post<string, bool>(GuiMessages.ShowItemText, hintText, true);
            else
                Debugger.LogFormat(Debugger.Severity.Warning, "Hint requested, but no valid hint found.");
        }
    }
}
