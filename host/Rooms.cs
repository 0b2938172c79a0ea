using UnityEngine;
using WELRENIX.Main;
using WELRENIX.Utility;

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
			Engine.RegisterScene("Cell", () => Room("Cell",
				Item("cell_door", "closed", "open"),
				Item("cell_lamp", "lit", "dark"),
				Item("cell_key", "default"),
				Item("cell_bread", "default"),
				Item("cell_cloak", "carried", "worn"),
				Item("cell_handbook", "default"),
				Prefabs.Animated(Item("cell_bell", "default")),
				Item("cell_bed", "default")));
			Engine.RegisterScene("Hall", () => Room("Hall",
				Item("hall_chest", "closed", "open"),
				Item("hall_door", "default"),
				Item("hall_map", "default"),
				Item("hall_rat", "default"),
				Item("hall_gate", "locked")));
		}

		/// <summary>
		/// A room: its WelrenixScene with the room's ID, the ground, the items given and the HUD.
		/// </summary>
		public static void Room(string id, params GameObject[] items)
		{
			Build.Component<WelrenixScene>("Scene").ID = id;
			Build.Component<WelrenixGround>("Ground");
			Prefabs.ActionsRoom();
			GameObject room = Build.Object("Room");
			foreach (GameObject item in items)
			{
				item.transform.parent = room.transform;
			}
			Hud();
		}

		/// <summary>
		/// An item of the room: a WelrenixSceneItem named by its unique ID, with an ItemGraphic child
		/// for each state of its item.
		/// </summary>
		public static GameObject Item(string uniqueID, params string[] states)
		{
			WelrenixSceneItem item = Build.Component<WelrenixSceneItem>(uniqueID);
			item.UniqueID = uniqueID;
			item.gameObject.AddComponent<BoxCollider>();
			item.gameObject.AddComponent<ObjectFader>();
			foreach (string state in states)
			{
				Build.Component<ItemGraphic>(state, item.gameObject).StateID = state;
			}
			return item.gameObject;
		}

		/// <summary>
		/// The HUD every room has, with the player, "self", in its "thyself" window.
		/// </summary>
		public static void Hud()
		{
			Scenes.Dialogs(true);
			GameObject hud = Build.Object("Hud");
			Item("self", "default").transform.parent = Build.Object("thyself", hud).transform;
			Prefabs.PlayHud(hud);
			Prefabs.ActionsHud(hud);
			Prefabs.WindowsHud(hud);
		}
	}
}
