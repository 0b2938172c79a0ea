using UnityEngine;
using WELRENIX.Main;

namespace WELRENIX.Host
{
	/// <summary>
	/// The rooms of the sample world, built as their scene files would hold them: the WelrenixScene,
	/// the ground, the room's items with a graphic per state, and the HUD.
	/// </summary>
	public static class Rooms
	{
		public static void Register()
		{
		}

		/// <summary>
		/// The HUD every room has.
		/// </summary>
		public static void Hud()
		{
			Scenes.Dialogs(true);
			GameObject hud = Build.Object("Hud");
			Prefabs.PlayHud(hud);
			Prefabs.WindowsHud(hud);
		}
	}
}
