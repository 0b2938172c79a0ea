using WELRENIX.EventSystem;

namespace WELRENIX.GUI.Windows.Events
{
	/// <summary>
	/// Event raised when the player returns to the game from the Esc menu.
	/// </summary>
	public class EscMenuClosing : EventBase
	{
	}
}
