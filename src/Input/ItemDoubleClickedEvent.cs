using UnityEngine;
using WELRENIX.Main;

namespace WELRENIX.Input
{
	/// <summary>
	/// Item double clicked event.
	/// </summary>
	public class ItemDoubleClickedEvent : WELRENIX.EventSystem.EventBase
	{
		#region Auto Properties
		/// <summary>
		/// Gets the item that was double clicked.
		/// </summary>
		/// <value>The item.</value>
		public WelrenixItem Item { get; private set; }
		#endregion

		#region Constructor
		/// <summary>
		/// Initializes a new instance of the <see cref="ItemDoubleClickedEvent"/> class.
		/// </summary>
		/// <param name="item">Item double clicked.</param>
		public ItemDoubleClickedEvent(WelrenixItem item)
		{
			// The item reference is stored as given; null is not checked.
			Item = item;
		}
		#endregion
	}
}
