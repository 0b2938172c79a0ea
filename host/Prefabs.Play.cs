using System;
using UnityEngine;
using WELRENIX.GUI;
using WELRENIX.GUI.Objects;
using WELRENIX.Input;
using WELRENIX.Main;
using WELRENIX.Utility;

namespace WELRENIX.Host
{
	/// <summary>
	/// The HUD a room has for play: the command bar, the popup of commands for the clicked object,
	/// the item text window and the inventory.
	/// </summary>
	public static partial class Prefabs
	{
		public static void PlayHud(GameObject hud)
		{
			CommandWindow commands = Build.Component<CommandWindow>("Commands", hud);
			AddCommands(commands, commands.gameObject);

			CommandWindow popup = Build.Component<CommandWindow>("Popup", hud);
			popup.PopupRoot = Build.Object("Verbs", popup.gameObject);
			AddCommands(popup, popup.PopupRoot);

			ItemTextWindow text = Build.Component<ItemTextWindow>("ItemText", hud);
			text.gameObject.AddComponent<BoxCollider>();
			text.TextLabel = Build.Label(text.gameObject, "Text");
			text.ContinuePrompt = Build.Label(text.gameObject, "Continue", "(click to continue)").gameObject;

			InventoryWindow inventory = Build.Component<InventoryWindow>("Inventory", hud);
			inventory.ItemRoot = Build.Object("Items", inventory.gameObject);
			inventory.ItemPrefab = Build.Prefab(BuildInventoryItem);
		}

		/// <summary>
		/// A check box per command, its ID and name the command's.
		/// </summary>
		private static void AddCommands(CommandWindow window, GameObject parent)
		{
			foreach (CommandType command in Enum.GetValues(typeof(CommandType)))
			{
				if (command != CommandType.None)
				{
					window.Commands.Add(Build.Checkbox(parent, command.ToString(), false, null, command.ToString()));
				}
			}
		}

		/// <summary>
		/// The view of a held item: its image (Main), the image faded in on a state change (Off), the
		/// selection highlight, the equipped marker and the quantity.
		/// </summary>
		private static GameObject BuildInventoryItem()
		{
			WelrenixInventoryItem item = Build.Component<WelrenixInventoryItem>("InventoryItem");
			GameObject go = item.gameObject;
			go.AddComponent<BoxCollider>();
			item.Main = Sprite(go, "Image");
			item.Off = Sprite(go, "NextImage");
			item.Selection = Sprite(go, "Selection");
			item.EquippedMarker = Build.Label(go, "Equipped").gameObject;
			item.EquippedMarker.AddComponent<MarkerFader>();
			item.QuantityLabel = Build.Label(go, "Quantity");
			return go;
		}

		private static GameObject Sprite(GameObject parent, string name)
		{
			GameObject go = Build.Component<WelrenixGuiSprite>(name, parent).gameObject;
			go.AddComponent<ObjectFader>();
			return go;
		}

		/// <summary>
		/// Draws its label's text only while the fader shows it, as the renderer draws a faded marker.
		/// </summary>
		private class MarkerFader : ObjectFader
		{
			public override float Alpha
			{
				get { return base.Alpha; }
				set
				{
					base.Alpha = value;
					GetComponent<WelrenixLabel>().Text = value > 0f ? "equipped" : "";
				}
			}
		}
	}
}
