/*
 * Changes an item's stored alpha and clickability, then its scene object's alpha. ShowItem and
 * HideItem reuse SetItemAlpha with fixed alphas of 1 and 0. The stored ItemInstance is updated
 * first, so the new alpha and clickability are kept even when no scene object is found for the ID.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using WELRENIX.Input;
using WELRENIX.Main;

namespace WELRENIX.GameData.Serializables
{
    public class SetAlpha : Action
    {
        [XmlElement("ID")]
        public string ItemID = string.Empty;
        public float Value = 1f;
        public float FadeDuration = -0.5f;
        public bool? Clickable = null;

        public SetAlpha() { }

        public override void Execute(InteractionData interactionData)
        {
            SetItemAlpha(interactionData, Value, FadeDuration);
        }

        protected void SetItemAlpha(InteractionData interactionData, float newAlpha, float fadeDuration)
        {
            string targetID = GetTargetID(interactionData, ItemID);
            WelrenixItem item = GetTargetWelrenixItem<WelrenixSceneItem>(targetID);

            // For example, an alpha of 0.3 makes the item clickable and 0 makes it unclickable. An
            // explicit Clickable wins whatever the alpha.
            bool clickable = false;
            // If clickable is null in the xml, default based on alpha.
            if (Clickable == null)
                clickable = (newAlpha > 0);
            else
                clickable = (bool)Clickable;

            ItemInstance itemInstance = ItemManager.Instance.GetInstanceData(targetID);
            // An item with no instance data is not found, as SanityCheck reports, and is skipped.
            if (itemInstance == null)
            {
                Debugger.LogFormat(Debugger.Severity.Warning, "SetAlpha - Item {0} not found.", targetID);
                return;
            }
            // Read before the overwrite, so the scene item fades from the previous stored alpha to
            // the new one.
            float oldAlpha = itemInstance.Alpha;
            itemInstance.Alpha = newAlpha;
            itemInstance.Clickable = clickable;
            
            // A missing scene object is skipped silently, unlike a missing instance, which is
            // logged.
            if (item != null)
            {
            item.SetAlpha(oldAlpha, newAlpha, fadeDuration, clickable);
            }
        }

        public override List<string> SanityCheck()
        {
            List<string> messages = new List<string>();

            if (!string.IsNullOrEmpty(ItemID) && ItemManager.Instance.GetInstanceData(ItemID) == null)
                messages.Add("SetAlpha - Item " + ItemID + " not found.");

            // The alpha must lie within 0 to 1 inclusive; 1.2 or -0.1 is reported.
            if (Value < 0 || Value > 1)
                messages.Add("SetAlpha - Alpha Value " + Value + " not valid.");

            return messages;
        }
    }

    /// <summary>
    /// Deprecated - use "SetAlpha" instead
    /// </summary>
    public class ShowItem : SetAlpha
    {
        public ShowItem() : base() { }
        public ShowItem(string objectID) : base() { ItemID = objectID; }

        public override void Execute(InteractionData interactionData)
        {
            // Fixed at fully visible and Value is ignored. With Clickable null, the item becomes
            // clickable.
            SetItemAlpha(interactionData, 1, FadeDuration);
        }

        public override List<string> SanityCheck()
        {
            List<string> messages = new List<string>();

            if (!string.IsNullOrEmpty(ItemID) && ItemManager.Instance.GetInstanceData(ItemID) == null)
                messages.Add("ShowItem - Item " + ItemID + " not found.");

            return messages;
        }
    }
}
