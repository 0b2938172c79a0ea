/*
 * Event carrying the target ID, body part and item name of an equip; the item name defaults to an
 * empty string.
 */
using WELRENIX.EventSystem;

namespace WELRENIX.GameData
{
	public class EventItemEquip : EventBase
	{
		public string TargetID;
        public string BodyPart;
		public string ItemName;

		public EventItemEquip(string id, string bodyPart, string itemName = "")
		{
			TargetID = id;
            BodyPart = bodyPart;
			ItemName = itemName;
		}
	}
}
