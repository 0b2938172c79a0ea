using UnityEngine;
using WELRENIX.Main;

namespace WELRENIX.Input
{
	/// <summary>
	/// Item selected event.
	/// </summary>
	public class ItemSelectedEvent : WELRENIX.EventSystem.EventBase
	{
		#region Auto Properties
		/// <summary>
		/// Gets the item that was selected.
		/// </summary>
		/// <value>The item.</value>
		public WelrenixItem Item { get; private set; }

		/// <summary>
		/// Gets the ID of the item that was selected. This needs to be cached separately in case the WelrenixItem is unloaded
		/// before the event can be handled (happens frequently with the inventory)
		/// </summary>
		public string UniqueID = string.Empty;
		#endregion

		#region Constructor
		/// <summary>
		/// Initializes a new instance of the <see cref="ItemSelectedEvent"/> class.
		/// </summary>
		/// <param name="item">Item selected.</param>
		public ItemSelectedEvent(WelrenixItem item)
		{
			Item = item;
			// The ID is copied now because the item may be unloaded before the event is handled. A
			// null item throws here.
			UniqueID = Item.UniqueID;
		}

		/// <summary>
		/// For when only the ID is known; Item stays null, so handlers must rely on UniqueID.
		/// </summary>
		public ItemSelectedEvent(string id)
		{
			UniqueID = id;
		}
		#endregion
	}
}
