using UnityEngine;
using WELRENIX.GUI;
using WELRENIX.GUI.Objects;

namespace WELRENIX.Host
{
	/// <summary>
	/// The remaining windows: achievements and text pages (modes of the options window), tips and the map.
	/// </summary>
	public static partial class Prefabs
	{
		/// <summary>
		/// Adds the achievements and text page modes to the options window: a radio box under the
		/// selector named as its window, and the window in ModeWindows.
		/// </summary>
		public static void WindowsOptionModes(OptionsWindow options, GameObject selector)
		{
		}

		/// <summary>
		/// The tip controller and the map in a room's HUD.
		/// </summary>
		public static void WindowsHud(GameObject hud)
		{
		}
	}
}
