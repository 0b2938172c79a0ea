/*
 * Removes the registered turn counter whose ID is built by replacing "#instance" with the
 * interaction's target ID. An empty ID removes nothing.
 */
using WELRENIX.Input;
using WELRENIX.Main;

namespace WELRENIX.GameData.Serializables
{
    public class DestroyTurnCounter : Action
    {
        public string ID = "#instance";

        public override void Execute(InteractionData interactionData)
        {
            if (!string.IsNullOrEmpty(ID))
            {
                string callerID = GetTargetID(interactionData, null);
                string counterID = ID.Replace("#instance", callerID);
                TurnManager.Instance.RemoveTurnCounter(counterID);
            }
        }
    }
}
