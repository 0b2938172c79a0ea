using System.Collections.Generic;
using System.Xml.Serialization;

namespace WELRENIX.GameData.Serializables
{
	/// <summary>
	/// The static definition of an item, from ItemCollection.
	/// </summary>
	public class Item
	{
		[XmlAttribute("id")]
		public string ID = string.Empty;
		[XmlElement("InventoryImage")]
		public string InventoryImage = string.Empty;
		[XmlElement("State")]
		public List<ItemState> States = new List<ItemState>();

		/// <summary>
		/// The state with the given id, or null.
		/// </summary>
		public ItemState GetState(string stateId)
		{
			return States.Find(s => s.ID == stateId);
		}
	}

	/// <summary>
	/// Root of ItemCollection: every item definition.
	/// </summary>
	[XmlRoot]
	public class ItemContainer : IContainer
	{
		[XmlArray]
		public List<Item> Items = new List<Item>();
	}
}
