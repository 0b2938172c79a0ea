namespace WELRENIX.Input.QuickSelect
{
	/// <summary>
	/// Keeps the quick-select bar in step when a slot's item is selected or deselected from
	/// elsewhere, such as the inventory.
	/// </summary>
	public class QuickSelectManager
	{
		private static readonly QuickSelectManager m_instance = new QuickSelectManager();

		private QuickSelectManager() {}

		public static QuickSelectManager Instance
		{
			get { return m_instance; }
		}

		/// <summary>
		/// Passes the selection on to the slot's own presentation handler, which then redraws it.
		/// A missing slot has already been reported by the handler and is ignored.
		/// </summary>
		public void QuickSlotSelected(QuickSlot slot, bool selected)
		{
			if (slot == null)
				return;

			SelectionPresentationHandlerBase handler = slot.GetComponent<SelectionPresentationHandlerBase>();
			if (handler != null)
			{
				handler.SetSelected(slot, selected);
			}
		}
	}
}
