using System.Collections.Generic;
using WELRENIX.GameData.Serializables;
using WELRENIX.Save;

namespace WELRENIX.Main
{
	/// <summary>
	/// Holds the static item catalogue, keyed by item id. The saved state of each item instance
	/// lives in the SaveSystem; an instance's current state is the catalogue state its saved
	/// StateID names.
	/// </summary>
	public sealed class ItemManager
	{
		public static ItemManager Instance
		{
			get
			{
				return m_instance;
			}
		}

		private ItemManager()
		{
		}

		/// <summary>
		/// Replaces the catalogue; the first item with a given id wins.
		/// </summary>
		public void Initialize(ItemContainer items)
		{
			m_items.Clear();

			if (items == null)
			{
				Debugger.Log(Debugger.Severity.Error, "Item data was invalid.");
				return;
			}

			foreach (Item item in items.Items)
			{
				if (!m_items.ContainsKey(item.ID))
					m_items.Add(item.ID, item);
				else
					Debugger.LogFormat(Debugger.Severity.Error, "An Item with id {0} already exists, Check ItemCollection.xml for duplicates.", item.ID);
			}
		}

		/// <summary>
		/// The saved data of an item instance, or null when there is none.
		/// </summary>
		public ItemInstance GetInstanceData(string uniqueID)
		{
			if (string.IsNullOrEmpty(uniqueID))
				return null;

			return SaveSystem.Instance.GetSavedItemData(uniqueID);
		}

		/// <summary>
		/// The static item with the given id, or null.
		/// </summary>
		public Item GetItem(string staticID)
		{
			Item item = null;
			if (staticID != null)
				m_items.TryGetValue(staticID, out item);
			return item;
		}

		/// <summary>
		/// The static item of an item instance, or null.
		/// </summary>
		public Item GetItemFromInstanceID(string uniqueID)
		{
			ItemInstance instance = GetInstanceData(uniqueID);
			return instance != null ? GetItem(instance.StaticID) : null;
		}

		/// <summary>
		/// The current state of an item instance, or null when the instance, its item or its
		/// state is unknown.
		/// </summary>
		public ItemState GetItemCurrentState(string uniqueID)
		{
			ItemInstance instance = GetInstanceData(uniqueID);
			if (instance == null)
				return null;

			Item item = GetItem(instance.StaticID);
			return item != null ? item.GetState(instance.StateID) : null;
		}

		private Dictionary<string, Item> m_items = new Dictionary<string, Item>();

		private static readonly ItemManager m_instance = new ItemManager();
	}
}
