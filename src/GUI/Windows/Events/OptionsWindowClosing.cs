using WELRENIX.EventSystem;

namespace WELRENIX.GUI.Windows.Events
{
	/// <summary>
	/// Event raised when the options window starts closing, with the mode window it showed.
	/// </summary>
	public class OptionsWindowClosing : EventBase
	{
		public FadingWindow CurrentModeWindow = null;

		public OptionsWindowClosing(FadingWindow currentModeWindow){CurrentModeWindow = currentModeWindow;}
	}
}
