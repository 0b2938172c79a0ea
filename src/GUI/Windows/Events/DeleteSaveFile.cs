using WELRENIX.EventSystem;
using WELRENIX.Save;

namespace WELRENIX.GUI.Windows.Events
{
	/// <summary>
	/// Request to delete a save file, posted once the player has confirmed it.
	/// </summary>
	public class DeleteSaveFile : EventBase
	{
		public GameSave Save = null;

		public DeleteSaveFile(GameSave save){Save = save;}
	}
}
