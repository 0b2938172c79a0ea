using System.Xml.Serialization;

namespace WELRENIX.GameData.Serializables
{
	/// <summary>
	/// One saved inventory entry: the item instance, its category and whether it is equipped.
	/// </summary>
	public class InventoryItem
	{
		[XmlAttribute("id")]
		public string ID { get; set; }
		[XmlAttribute("category")]
		public string Category { get; set; }
		[XmlAttribute("equipped")]
		public bool Equipped { get; set; }

		public InventoryItem()
		{
			ID = string.Empty;
			Category = "default";
			Equipped = false;
		}

		public InventoryItem(string id, string category)
		{
			ID = id;
			Category = category;
			Equipped = false;
		}
	}
}
