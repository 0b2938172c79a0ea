using System.Collections.Generic;
using System.Xml.Serialization;
using WELRENIX.Main;

namespace WELRENIX.GameData.Serializables
{
	/// <summary>
	/// The saved state of one placed item: which item it is, its state, alpha, clickability and
	/// use counter.
	/// </summary>
	public class ItemInstance
	{
		[XmlAttribute("id")]
		public string UniqueID { get; set; }
		[XmlAttribute("item")]
		public string StaticID { get; set; }
		[XmlAttribute("state")]
		public string StateID { get; set; }
		[XmlAttribute("useCount")]
		public int UseCount { get; set; }
		[XmlAttribute("alpha")]
		public float Alpha { get; set; }
		[XmlAttribute("clickable")]
		public bool Clickable { get; set; }

		public ItemInstance()
		{
			UniqueID = string.Empty;
			StaticID = string.Empty;
			StateID = "default";
			UseCount = 0;
			Alpha = 1f;
			Clickable = true;
		}

		/// <summary>
		/// Reports an item or state that the item collection does not define.
		/// </summary>
		public List<string> SanityCheck()
		{
			List<string> errors = new List<string>();
			Item item = ItemManager.Instance.GetItem(StaticID);
			if (item == null)
				errors.Add("ItemInstance " + UniqueID + " - Item " + StaticID + " not found.");
			else if (item.GetState(StateID) == null)
				errors.Add("ItemInstance " + UniqueID + " - State " + StateID + " not found.");
			return errors;
		}
	}

	/// <summary>
	/// Root of ItemInstances: every placed item at the start of a game.
	/// </summary>
	[XmlRoot]
	public class ItemInstanceContainer : IContainer
	{
		[XmlArray]
		public List<ItemInstance> ItemInstances = new List<ItemInstance>();
	}
}
