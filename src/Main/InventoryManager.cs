using WELRENIX.GameData.Serializables;
using WELRENIX.Save;

namespace WELRENIX.Main
{
	/// <summary>
	/// The player's inventory, kept in the save data. Each item instance is held at most once.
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
		/// The inventory entry of an item instance, or null when it is not held.
		/// </summary>
		public InventoryItem GetInventoryItem(string uniqueID)
		{
			if (!SaveSystem.Instance.Initialized)
				return null;

			return SaveSystem.Instance.Data.InventoryItems.Find(i => i.ID == uniqueID);
		}

		/// <summary>
		/// Adds an item instance under the given category; an item already held is left as it is.
		/// </summary>
		public void AddItem(string itemID, string category)
		{
			if (GetInventoryItem(itemID) != null)
				return;

			SaveSystem.Instance.Data.InventoryItems.Add(new InventoryItem(itemID, category));
		}

		public void RemoveItem(string itemID)
		{
			if (SaveSystem.Instance.Initialized)
				SaveSystem.Instance.Data.InventoryItems.RemoveAll(i => i.ID == itemID);
		}

		private static readonly InventoryManager m_instance = new InventoryManager();
	}
}
