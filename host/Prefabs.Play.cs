using UnityEngine;
using WELRENIX.GUI;
using WELRENIX.GUI.Objects;

namespace WELRENIX.Host
{
	/// <summary>
	/// The HUD a room has for play: the command bar, the item text window and the inventory.
	/// </summary>
	public static partial class Prefabs
	{
		public static void PlayHud(GameObject hud)
		{
		}
	}
}
