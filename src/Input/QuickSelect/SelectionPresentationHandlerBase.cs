/*
 * Holds a quick slot's selected flag and routes each change to it. A change requested by the slot
 * itself redraws through UpdatePresentation, while a change from any other caller is reported to
 * the QuickSelectManager singleton.
 */
namespace WELRENIX.Input.QuickSelect
{
	public class SelectionPresentationHandlerBase : WELRENIX.Main.WelrenixBase
	{
		private QuickSlot slot = null;

		private bool selected = false;
		public bool Selected
		{
			get { return selected; }
			protected set { selected = value; }
		}

		protected override void DoAwake ()
		{
			base.DoAwake ();
			// The QuickSlot must sit on the same object; if none is found, only an error is
			// logged.
			slot = GetComponent<QuickSlot> ();
			if (slot == null)
				Debugger.Log (Debugger.Severity.Error, "SelectionPresentationHandler failed to find a QuickSlot");
		}

		public void SetSelected (WELRENIX.Main.WelrenixBase callingObject, bool selected)
		{
			Selected = selected;

			if (callingObject == slot)
			{
				UpdatePresentation ();
			}
			else
			{
				QuickSelectManager.Instance.QuickSlotSelected (slot, Selected);
			}
		}

		/// <summary>
		/// Empty by default; subclasses override it to show the Selected state.
		/// </summary>
		protected virtual void UpdatePresentation ()
		{
			
		}
	}
}
