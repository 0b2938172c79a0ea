using System.Xml.Serialization;

namespace WELRENIX.GameData.Serializables
{
	/// <summary>
	/// One state of an item, with its inventory image ("" keeps the item's own).
	/// </summary>
	public class ItemState : ObjectState
	{
		[XmlElement("Selectable")]
		public bool Selectable = true;
		[XmlElement("InventoryImage")]
		public string InventoryImage = string.Empty;
	}
}
