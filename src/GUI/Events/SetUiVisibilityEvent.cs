using System.Collections.Generic;
using WELRENIX.EventSystem;

namespace WELRENIX.GUI.Events
{
	/// <summary>
	/// Shows or hides interface objects. A FadeDuration of -1 uses each object's own fade time;
	/// an empty UIObjects list means the whole interface.
	/// </summary>
	public class SetUiVisibilityEvent : EventBase
	{
		public bool Visible = false;
		public float FadeDuration = -1;
		public List<string> UIObjects = new List<string>();

		public SetUiVisibilityEvent(bool visible)
		{
			Visible = visible;
		}

		public SetUiVisibilityEvent(bool visible, float fadeDuration)
		{
			Visible = visible;
			FadeDuration = fadeDuration;
		}

		public SetUiVisibilityEvent(bool visible, float fadeDuration, List<string> uiObjects)
		{
			Visible = visible;
			FadeDuration = fadeDuration;
			UIObjects = uiObjects;
		}
	}
}
