using UnityEngine;
using WELRENIX.GameData.Serializables;

namespace WELRENIX.GUI.Windows.Menus
{
	/// <summary>
	/// The achievements page of the options window: one AchievementSlot, made from
	/// AchievementPrefab under SlotGrid, per achievement, in the order AchievementsWindow adds them.
	/// </summary>
	public class AchievementsMenu : AchievementsWindow
	{
		public GameObject SlotGrid = null;

		protected override void AddAchievement(AchievementData data, bool active)
		{
			GameObject slotObject = GuiManager.Instance.GuiInterface.AddChild(SlotGrid, AchievementPrefab);
			AchievementSlot slot = slotObject.GetComponent<AchievementSlot>();
			slot.Setup(data.ID, data.Title, data.Description, data.ImageID, active);
		}

		protected override void RemoveSlot(AchievementSlot slot)
		{
			Destroy(slot.gameObject);
		}
	}
}
