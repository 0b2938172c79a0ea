using WELRENIX.EventSystem;

namespace WELRENIX.GUI.Windows.Events
{
	/// <summary>
	/// Request from the player to skip the running cutscene.
	/// </summary>
	public class SkipCutscene : EventBase
	{
	}
}
