using UnityEngine;

namespace WELRENIX.Input
{
	/// <summary>
	/// Background clicked event.
	/// </summary>
	public class BackgroundClickedEvent : WELRENIX.EventSystem.EventBase
	{
		#region Auto Properties
		/// <summary>
		/// Gets a value indicating if this is a double click.
		/// </summary>
		/// <value>True if double clicked, false otherwise.</value>
		public bool DoubleClicked { get; private set; }
		#endregion

		#region Constructor
		/// <summary>
		/// Initializes a new instance of the BackgroundClickedEvent class.
		/// </summary>
		/// <param name="doubleClick">False if single click, true if a double click</param>
		public BackgroundClickedEvent(bool doubleClick = false)
		{
			// Defaults to a single click when no flag is passed.
			DoubleClicked = doubleClick;
		}
		#endregion
	}
}
