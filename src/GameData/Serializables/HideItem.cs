/*
 * Sets an item's alpha to 0 through SetAlpha's shared routine, keeping the inherited FadeDuration
 * and ignoring Value.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using WELRENIX.GUI;
using WELRENIX.Input;
using WELRENIX.Main;
using WELRENIX.Scene;

namespace WELRENIX.GameData.Serializables
{
    /// <summary>
    /// Deprecated - use "SetAlpha" instead
    /// </summary>
    public class HideItem : SetAlpha
    {
        public HideItem() : base() { }
        public HideItem(string objectID) : base() { ItemID = objectID; }

        public override void Execute(InteractionData interactionData)
        {
            // With Clickable left null, an alpha of 0 also makes the item unclickable.
            SetItemAlpha(interactionData, 0, FadeDuration);
        }

        public override List<string> SanityCheck()
        {
            List<string> messages = new List<string>();

            // Value is not range-checked here, since Execute never reads it.
            if (!string.IsNullOrEmpty(ItemID) && ItemManager.Instance.GetInstanceData(ItemID) == null)
                messages.Add("HideItem - Item " + ItemID + " not found.");

            return messages;
        }
    }
}
