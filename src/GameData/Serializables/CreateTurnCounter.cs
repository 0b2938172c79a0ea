/*
 * Builds a TurnCounter from its serialized fields and registers it with TurnManager. The caller is
 * resolved from the interaction, and with LinkUseCount the count is tied to that caller's item
 * UseCount.
 */
using WELRENIX.Input;
using WELRENIX.Main;
using System.Collections.Generic;

namespace WELRENIX.GameData.Serializables
{
    public class CreateTurnCounter : Action
    {
        public string ID = "#instance";
        /// <summary>
        /// With LinkUseCount, a value below 1 means the item's UseCount supplies the count.
        /// </summary>
        public int Count = -1;
        public bool Repeat = false;
        public string CallerID = string.Empty;
        public bool LinkUseCount = false;
        public string UpdateFunction = string.Empty;
        public string ExpireFunction = string.Empty;

        public override void Execute(InteractionData interactionData)
        {
            string callerID = GetTargetID(interactionData, CallerID);

            int currentCount = Count;

            if (LinkUseCount)
            {
                ItemInstance item = ItemManager.Instance.GetInstanceData(callerID);
                if (item != null)
                {
                    // Syncs the count and the item in both directions. With Count -1 and an item
                    // UseCount of 3, the counter starts at 3. With Count 5, the item's UseCount
                    // becomes 5. Without a matching item, Count is used as is.
                    if (currentCount < 1)
                        currentCount = item.UseCount;
                    else
                        item.UseCount = currentCount;
                }
            }

            // The default ID becomes the caller ID itself, giving one counter per caller; e.g.
            // "#instance_timer" for caller "door" gives "door_timer".
            string counterID = ID.Replace("#instance", callerID);
            TurnCounter tc = new TurnCounter(counterID, currentCount, Repeat, callerID, LinkUseCount, UpdateFunction, ExpireFunction);
            TurnManager.Instance.RegisterTurnCounter(tc);
        }

        private int GetItemUseCount(string itemID)
        {
            int useCount = -1;
            ItemInstance instance = ItemManager.Instance.GetInstanceData(itemID);
            if (instance != null)
                useCount = instance.UseCount;
            return useCount;
        }

        public override List<string> SanityCheck()
        {
            List<string> messages = new List<string>();

            // An empty CallerID is not looked up. A non-empty one must name either an item
            // instance or a scene.
            if (!string.IsNullOrEmpty(CallerID) && ItemManager.Instance.GetInstanceData(CallerID) == null && SceneManager.Instance.GetScene(CallerID) == null)
                messages.Add("CreateTurnCounter - Item or Scene " + CallerID + " not found.");

            return messages;
        }
    }
}
