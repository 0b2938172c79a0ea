/*
 * Shows a tip once per tip group, and only while the "Options.TipsActive" setting exists and is
 * true. Shown groups are recorded in the save system. A later request for any tip in a shown group
 * is skipped with a debug log.
 */
using WELRENIX.GUI;
using WELRENIX.Input;
using WELRENIX.Main;
using WELRENIX.Settings;
using WELRENIX.Settings.Serializables;
using System.Xml.Serialization;

namespace WELRENIX.GameData.Serializables
{
    public class ShowTip : Action
    {
        [XmlElement("ID")]
        public string TipID = string.Empty;

        public ShowTip() { }

        public override void Execute(InteractionData interactionData)
        {
			// Check setting to see if tips are active
			//
			BooleanSetting tipActive = SettingsManager.Instance.GetSetting<BooleanSetting>("Options.TipsActive");
			// A missing setting counts as tips switched off.
			if (tipActive == null || !tipActive.Value)
				return;			

            TipData tip = StatManager.Instance.GetTip(TipID);
            if (tip != null)
            {
                // If the group isn't set, use the tip ID for an exclusive group
                string groupID = tip.Group;
                if (string.IsNullOrEmpty(groupID))
                    groupID = tip.ID;

                // For example, with two tips in group "combat", the first marks the group and is
                // shown, and the second is skipped.
                if (!Save.SaveSystem.Instance.GetTipGroupShown(groupID))
                {
                    Save.SaveSystem.Instance.MarkTipGroupShown(groupID);
                    GuiManager.Instance.Post<TipData>(GuiMessages.ShowTip, tip);
                }
                else
                {
                    Debugger.LogFormat(Debugger.Severity.Debug, "Skipping tip with group {0} (already shown).", groupID);
                }
            }
            else
                Debugger.LogFormat(Debugger.Severity.Warning, "Tip {0} requested, but no valid tip found.", TipID);
        }
    }


}
