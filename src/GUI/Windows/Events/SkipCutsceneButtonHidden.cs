using WELRENIX.EventSystem;

namespace WELRENIX.GUI.Windows.Events
{
	/// <summary>
	/// Event raised when the skip cutscene dialog is gone.
	/// </summary>
	public class SkipCutsceneButtonHidden : EventBase
	{
	}
}
