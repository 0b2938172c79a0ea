using WELRENIX.EventSystem;

namespace WELRENIX.GUI.Windows.Events
{
	/// <summary>
	/// Event raised when a dialog starts closing; the dialog is identified only by its text id.
	/// </summary>
	public class DialogClosed : EventBase
	{
		public string DialogID = string.Empty;

		public DialogClosed(string id){DialogID = id;}
	}
}
