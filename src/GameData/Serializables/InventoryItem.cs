using System.Xml.Serialization;

namespace WELRENIX.GameData.Serializables
{
	/// <summary>
	/// One saved inventory entry: the item instance, its category, how many of it are held and
	/// whether it is equipped.
	/// </summary>
	public class InventoryItem
	{
		[XmlAttribute("id")]
		public string ID { get; set; }
		[XmlAttribute("category")]
		public string Category { get; set; }
		[XmlAttribute("quantity")]
		public int Quantity { get; set; }
		[XmlAttribute("equipped")]
		public bool Equipped { get; set; }

		public InventoryItem()
		{
			ID = string.Empty;
			Category = "default";
			Quantity = 1;
			Equipped = false;
		}

		public InventoryItem(string id, string category)
		{
			ID = id;
			Category = category;
			Quantity = 1;
			Equipped = false;
		}
	}
}
