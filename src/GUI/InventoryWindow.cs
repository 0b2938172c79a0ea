using System.Collections.Generic;
using UnityEngine;
using WELRENIX.EventSystem;
using WELRENIX.GameData;
using WELRENIX.GameData.Serializables;
using WELRENIX.Input;
using WELRENIX.Main;
using WELRENIX.Save;

namespace WELRENIX.GUI
{
	/// <summary>
	/// The inventory of the game screen: one WelrenixInventoryItem per item the player holds, made
	/// from ItemPrefab under ItemRoot and named by the item's unique id. It follows the inventory
	/// after each batch of actions, with the quantity held and the equipped marker of each item.
	/// </summary>
	public class InventoryWindow : GuiWindow
	{
		public GameObject ItemPrefab = null;
		public GameObject ItemRoot = null;

		private List<WelrenixInventoryItem> m_items = new List<WelrenixInventoryItem>();

		protected override void DoAwake()
		{
			base.DoAwake();
			EventManager.Instance.Subscribe<ActionQueueCompletedEvent>(OnActionQueueCompleted);
			EventManager.Instance.Subscribe<EventItemEquip>(OnItemEquip);
		}

		protected override void DoStart()
		{
			base.DoStart();
			Refresh();
		}

		protected override void DoDestroy()
		{
			base.DoDestroy();
			EventManager.Instance.Unsubscribe<ActionQueueCompletedEvent>(OnActionQueueCompleted);
			EventManager.Instance.Unsubscribe<EventItemEquip>(OnItemEquip);
		}

		private void OnActionQueueCompleted(ActionQueueCompletedEvent e)
		{
			Refresh();
		}

		/// <summary>
		/// The InventoryManager has kept the equipped state by now, so the marker follows it.
		/// </summary>
		private void OnItemEquip(EventItemEquip e)
		{
			WelrenixInventoryItem view = m_items.Find(v => v.UniqueID == e.TargetID);
			InventoryItem item = InventoryManager.Instance.GetInventoryItem(e.TargetID);
			if (view != null && item != null)
				view.Equipped = item.Equipped;
		}

		/// <summary>
		/// Drops the views of items no longer held and adds one for each new item. A new view is
		/// set up before it starts, so it starts with the item's saved state.
		/// </summary>
		private void Refresh()
		{
			List<InventoryItem> held = SaveSystem.Instance.Initialized ? SaveSystem.Instance.Data.InventoryItems : new List<InventoryItem>();

			foreach (WelrenixInventoryItem view in m_items.FindAll(v => !held.Exists(i => i.ID == v.UniqueID)))
			{
				m_items.Remove(view);
				view.Remove();
			}

			foreach (InventoryItem item in held)
			{
				WelrenixInventoryItem view = m_items.Find(v => v.UniqueID == item.ID);
				if (view == null)
				{
					GameObject viewObject = GuiManager.Instance.GuiInterface.AddChild(ItemRoot, ItemPrefab);
					viewObject.name = item.ID;
					view = viewObject.GetComponent<WelrenixInventoryItem>();
					view.Setup(item.ID);
					m_items.Add(view);
				}
				view.Quantity = item.Quantity;
			}
		}
	}
}
