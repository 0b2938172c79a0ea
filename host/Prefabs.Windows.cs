using System.Collections.Generic;
using UnityEngine;
using WELRENIX.GameData.Serializables;
using WELRENIX.GUI;
using WELRENIX.GUI.Objects;
using WELRENIX.GUI.Windows.Menus;

namespace WELRENIX.Host
{
	/// <summary>
	/// The windows of achievements and text pages (modes of the options window), tips and the map.
	/// </summary>
	public static partial class Prefabs
	{
		/// <summary>
		/// Adds the achievements and text page modes to the options window: a radio box under the
		/// selector named as its window, and the window in ModeWindows, inactive until chosen.
		/// </summary>
		public static void WindowsOptionModes(OptionsWindow options, GameObject selector)
		{
			GameObject parent = options.gameObject;

			Build.Checkbox(selector, "Achievements", false, selector.transform, "Achievements");
			AchievementsMenu achievements = Build.Window<AchievementsMenu>("Achievements", parent);
			achievements.AchivementsFileName = "Achievements";
			achievements.AchievementPrefab = Build.Prefab(BuildAchievementSlot);
			achievements.SlotGrid = Build.Object("Slots", achievements.FaderPanels[0].gameObject);
			achievements.gameObject.SetActive(false);
			options.ModeWindows.Add(achievements);

			Build.Checkbox(selector, "Help", false, selector.transform, "Help");
			TextBlockWindow help = Build.Window<TextBlockWindow>("Help", parent);
			GameObject page = help.FaderPanels[0].gameObject;
			help.FileName = "Help";
			help.AllowPageRollover = true;
			help.TextBlocks = new List<WelrenixLabel> { Build.Label(page, "Heading"), Build.Label(page, "Text") };
			help.PageCounterLabel = Build.Label(page, "Page");
			help.PreviousPageButton = Build.Button(page, "Previous", "<");
			help.NextPageButton = Build.Button(page, "Next", ">");
			help.gameObject.SetActive(false);
			options.ModeWindows.Add(help);
		}

		/// <summary>
		/// The tip controller and the map in a room's HUD.
		/// </summary>
		public static void WindowsHud(GameObject hud)
		{
			TipController tips = Build.Component<TipController>("Tips", hud);
			tips.Small = Build.Prefab(() => BuildTip("SmallTip", TipData.Size.SMALL, false));
			tips.SmallImage = Build.Prefab(() => BuildTip("SmallImageTip", TipData.Size.SMALL, true));
			tips.Medium = Build.Prefab(() => BuildTip("MediumTip", TipData.Size.MEDIUM, false));
			tips.MediumImage = Build.Prefab(() => BuildTip("MediumImageTip", TipData.Size.MEDIUM, true));
			tips.Large = Build.Prefab(() => BuildTip("LargeTip", TipData.Size.LARGE, false));
			tips.LargeImage = Build.Prefab(() => BuildTip("LargeImageTip", TipData.Size.LARGE, true));
			tips.XLarge = Build.Prefab(() => BuildTip("XLargeTip", TipData.Size.XLARGE, false));
			tips.XLargeImage = Build.Prefab(() => BuildTip("XLargeImageTip", TipData.Size.XLARGE, true));

			BuildMap(hud);
		}

		private static GameObject BuildAchievementSlot()
		{
			AchievementSlot slot = Build.Component<AchievementSlot>("Achievement");
			GameObject go = slot.gameObject;
			slot.Title = Build.Label(go, "Title");
			slot.Description = Build.Label(go, "Description");
			slot.Picture = Build.Component<WelrenixGuiSprite>("Picture", go);
			slot.Picture.SpriteName = "achievement_locked";
			return go;
		}

		/// <summary>
		/// A tip of one size, with or without its image, and the "don't show tips" box.
		/// </summary>
		private static GameObject BuildTip(string name, TipData.Size size, bool image)
		{
			TipDialog dialog = Build.Window<TipDialog>(name);
			GameObject go = dialog.FaderPanels[0].gameObject;
			dialog.Type = size;
			dialog.Title = Build.Label(go, "Title");
			dialog.Message = Build.Label(go, "Message");
			if (image)
			{
				dialog.Image = Build.Component<WelrenixGuiSprite>("Image", go);
			}
			dialog.DisableTips = Build.Checkbox(go, "DontShowTips", false);
			Build.Label(dialog.DisableTips.gameObject, "Text", "Don't show tips");
			Build.MessageButton(go, "OK", "OK", GuiMessages.CloseDialog);
			return dialog.gameObject;
		}

		/// <summary>
		/// The map: its pop list of panels, zoom, home and close buttons, and a panel per part of the
		/// sample world, each with its rooms and notes.
		/// </summary>
		private static void BuildMap(GameObject hud)
		{
			MapControllerWindow map = Build.Window<MapControllerWindow>("Map", hud);
			GameObject panel = map.FaderPanels[0].gameObject;
			map.PanelSelector = Build.Component<WelrenixPopList>("Panels", panel);
			map.PanelSelector.gameObject.AddComponent<BoxCollider>();
			map.PanelSelectionChangedSound = "map_page";
			Build.MessageButton(panel, "ZoomIn", "+", GuiMessages.MapZoomIn);
			Build.MessageButton(panel, "ZoomOut", "-", GuiMessages.MapZoomOut);
			Build.MessageButton(panel, "Home", "Home", GuiMessages.MapHome);
			Build.MessageButton(panel, "Close", "Close", GuiMessages.HideMap);

			MapPanelWindow cells = MapPanel(panel, "map_cells");
			cells.StartingLocation = AddMapRoom(cells, "Cell");
			map.MapPanels.Add(cells);

			MapPanelWindow keep = MapPanel(panel, "map_keep");
			keep.StartingLocation = AddMapRoom(keep, "Hall");
			AddMapNote(keep, "note_hall_chest", "A chest, locked.", 20, 10);
			map.MapPanels.Add(keep);
		}

		/// <summary>
		/// A map panel: its map (the first child, holding the rooms and notes) and the view label.
		/// </summary>
		private static MapPanelWindow MapPanel(GameObject parent, string id)
		{
			MapPanelWindow panel = Build.Component<MapPanelWindow>(id, parent);
			panel.PanelID = id;
			Build.Object("Rooms", panel.gameObject);
			panel.ViewLabel = Build.Label(panel.gameObject, "View");
			return panel;
		}

		/// <summary>
		/// A room on a panel, named as its scene, at the panel's origin, with its "you are here" marker.
		/// </summary>
		private static MapLocation AddMapRoom(MapPanelWindow panel, string sceneID)
		{
			MapLocation location = Build.Component<MapLocation>(sceneID, panel.transform.GetChild(0).gameObject);
			location.UniqueID = sceneID;
			Build.Label(location.gameObject, "Name", sceneID);
			location.CurrentMarker = Build.Label(location.gameObject, "YouAreHere", "You are here").gameObject;
			location.CurrentMarker.SetActive(false);
			return location;
		}

		private static void AddMapNote(MapPanelWindow panel, string id, string text, float x, float y)
		{
			MapNote note = Build.Component<MapNote>(id, panel.transform.GetChild(0).gameObject);
			note.UniqueID = id;
			note.transform.localPosition = new Vector3(x, y, 0);
			Build.Label(note.gameObject, "Text", text);
		}
	}
}
