using WELRENIX.EventSystem;
using WELRENIX.GameData;
using WELRENIX.GameData.Serializables;
using WELRENIX.Save;

namespace WELRENIX.Main
{
	/// <summary>
	/// The player's inventory, kept in the save data. Each item instance has one entry, which
	/// counts how many of it are held and whether it is equipped.
	/// </summary>
	public sealed class InventoryManager
	{
		public static InventoryManager Instance
		{
			get
			{
				return m_instance;
			}
		}

		private InventoryManager()
		{
		}

		/// <summary>
		/// Starts following the equip events for the game the SaveSystem has just loaded.
		/// </summary>
		public void Initialize()
		{
			EventManager.Instance.Unsubscribe<EventItemEquip>(OnItemEquip);
			EventManager.Instance.Subscribe<EventItemEquip>(OnItemEquip);
		}

		/// <summary>
		/// The inventory entry of an item instance, or null when it is not held.
		/// </summary>
		public InventoryItem GetInventoryItem(string uniqueID)
		{
			if (!SaveSystem.Instance.Initialized)
				return null;

			return SaveSystem.Instance.Data.InventoryItems.Find(i => i.ID == uniqueID);
		}

		/// <summary>
		/// Adds an item instance under the given category; an item already held is held once more.
		/// </summary>
		public void AddItem(string itemID, string category)
		{
			InventoryItem item = GetInventoryItem(itemID);
			if (item != null)
				item.Quantity++;
			else
				SaveSystem.Instance.Data.InventoryItems.Add(new InventoryItem(itemID, category));
		}

		/// <summary>
		/// Takes one of the item away; the entry goes when none is left.
		/// </summary>
		public void RemoveItem(string itemID)
		{
			InventoryItem item = GetInventoryItem(itemID);
			if (item != null && --item.Quantity <= 0)
				SaveSystem.Instance.Data.InventoryItems.Remove(item);
		}

		/// <summary>
		/// An unequip is the equip event with an empty item name.
		/// </summary>
		private void OnItemEquip(EventItemEquip e)
		{
			InventoryItem item = GetInventoryItem(e.TargetID);
			if (item != null)
				item.Equipped = e.ItemName != string.Empty;
		}

		private static readonly InventoryManager m_instance = new InventoryManager();
	}
}
