/*
 * Checks the player-facing windows by scripting the host and splitting its output with Looks, one
 * entry per look command and in the same order. Test indexes therefore follow the order of the
 * looks in each script. Achievements, tips and the map note also get a second run on the same
 * folder, to show that their state outlives the run. The two in-process tests at the end call the
 * localization and MapWindow directly.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using WELRENIX.GUI;
using WELRENIX.Utility;
using Xunit;
using static WELRENIX.Tests.HostRun;

namespace WELRENIX.Tests
{
	/// <summary>
	/// The windows as a player meets them: achievements and help pages in the options
	/// window, tips, the map, the language file, message boxes from the data.
	/// </summary>
	public class WindowsTests
	{
		[Fact]
		public void AchievementsListEarnedOnesFirstWithTheirPicture()
		{
			string save = HostRun.NewSaveDir();
			HostRun.Run(save, NewGameThen("click Hit", "click cell_lamp", "wait 2"));
			// The second run on the same folder sees the achievement that the first run earned.
			string screen = Looks(HostRun.Run(save, "click Options", "click Achievements", "look"))[0];

			int earned = screen.IndexOf("\"Lights out\"", StringComparison.Ordinal);
			int unearned = screen.IndexOf("\"Out of the cell\"", StringComparison.Ordinal);
			// Comparing the indexes of the two titles checks that the earned achievement is listed
			// first; the screen is passed as the failure message.
			Assert.True(earned >= 0 && unearned > earned, screen);
			Assert.Contains("Put out the lamp in the cell.", screen);
			Assert.Contains("sprite achievement_lamp", screen);
			// Unearned achievements still show their titles but not their pictures.
			Assert.DoesNotContain("sprite achievement_escape", screen);
			Assert.Contains("\"Treasure hunter\"", screen);
		}

		[Fact]
		public void HelpPagesTurnBothWaysAndRollOver()
		{
			string output = HostRun.Run(HostRun.NewSaveDir(), "click Options", "click Help", "look",
				"click Previous", "look", "click Next", "click Next", "look");
			List<string> looks = Looks(output);

			Assert.Contains("Heading: \"Commands\"", looks[0]);
			Assert.Contains("Page: \"1/3\"", looks[0]);
			Assert.Contains("Heading: \"Map\"", looks[1]);
			Assert.Contains("Page: \"3/3\"", looks[1]);
			Assert.Contains("Heading: \"Inventory\"", looks[2]);
			Assert.Contains("Page: \"2/3\"", looks[2]);
		}

		[Fact]
		public void TipsShowInTheirSizeOncePerGroup()
		{
			// Each of the four handbook actions is followed by a look, so looks[0] to looks[3]
			// belong to Open, Examine, Speak and Close in turn; OK closes each tip that is shown.
			string output = HostRun.Run(HostRun.NewSaveDir(), NewGameThen(
				"click Open", "click cell_handbook", "wait 2", "look", "click OK", "wait 2",
				"click Examine", "click cell_handbook", "wait 2", "look",
				"click Speak", "click cell_handbook", "wait 2", "look", "click OK", "wait 2",
				"click Close", "click cell_handbook", "wait 2", "look"));
			List<string> looks = Looks(output);

			Assert.Contains("MediumTip", looks[0]);
			Assert.Contains("Title: \"Inventory\"", looks[0]);
			// The handbook's other "basics" tip is skipped: its group has been shown in this save.
			Assert.Contains("A battered prisoner's handbook.", looks[1]);
			Assert.DoesNotContain("Tip", looks[1]);
			Assert.Contains("SmallImageTip", looks[2]);
			Assert.Contains("Image: sprite tip_speak", looks[2]);
			Assert.Contains("XLargeTip", looks[3]);
		}

		[Fact]
		public void DontShowTipsSwitchesTipsOff()
		{
			string save = HostRun.NewSaveDir();
			string output = HostRun.Run(save, NewGameThen(
				"click Close", "click cell_handbook", "wait 2", "click DontShowTips", "click OK", "wait 2",
				"click Speak", "click cell_handbook", "wait 2", "look"));
			List<string> looks = Looks(output);

			Assert.Contains("You read a line aloud.", looks[0]);
			Assert.DoesNotContain("Tip", looks[0]);
			Assert.Contains("Tips: ( )", Looks(HostRun.Run(save, "click Options", "look"))[0]);
		}

		[Fact]
		public void MapFollowsTheRoomZoomsSwitchesPanelsAndCloses()
		{
			string output = HostRun.Run(HostRun.NewSaveDir(), NewGameThen(
				"key M", "look", "click OK", "click ZoomIn", "look", "key Escape", "look",
				"dclick cell_door", "wait 2", "dclick cell_door", "wait 3",
				"click Examine", "click hall_map", "wait 2", "look",
				"click Panels", "wait 1", "click Panels", "look", "click Home", "look", "key M", "look"));
			List<string> looks = Looks(output);

			string opened = looks[0];
			Assert.Contains("LargeImageTip", opened);
			Assert.Contains("Panels: list <> of Cells", opened);
			Assert.Contains("YouAreHere: \"You are here\"", opened);
			Assert.Contains("View: \"Zoom 1/3, Cell\"", opened);
			Assert.Contains("View: \"Zoom 2/3, Cell\"", looks[1]);
			Assert.DoesNotContain("View:", looks[2]);

			string hall = looks[3];
			Assert.Contains("A faded map of the keep", hall);
			// The newlines and indentation must match exactly, which ties the You are here marker
			// to the Hall entry.
			Assert.Contains("Hall\n            Name: \"Hall\"\n            YouAreHere: \"You are here\"", hall);
			Assert.Contains("of Cells, Keep", hall);
			// The Keep, listed on entering the hall, does not swallow the first panel choice.
			Assert.Contains("Sound map_page plays", Between(output, "click Panels", "wait 1"));
			string cells = looks[4];
			Assert.Contains("View: \"Zoom 1/3, Cell\"", cells);
			// The Cells panel no longer holds the player's room, so it shows no marker.
			Assert.DoesNotContain("You are here", cells);
			Assert.Contains("View: \"Zoom 1/3, Hall\"", looks[5]);
			Assert.DoesNotContain("View:", looks[6]);
		}

		[Fact]
		public void MapNoteIsKeptInASave()
		{
			string save = HostRun.NewSaveDir();
			string output = HostRun.Run(save, NewGameThen(
				"dclick cell_door", "wait 2", "dclick cell_door", "wait 3",
				"key M", "click OK", "look", "key Escape",
				"click Examine", "click hall_chest", "wait 2",
				"key Escape", "click EscMenuDialog/Save", "click EmptySlot", "click LoadSaveWindow/Save", "wait 2"));
			List<string> looks = Looks(output);
			// The map looked at before the chest was examined has no note yet.
			Assert.DoesNotContain("A chest, locked.", looks[0]);

			// After loading, the map holds the note made from examining the chest, so the note
			// travelled through the save.
			string loaded = Looks(HostRun.Run(save, "click Load", "click Slot1", "click LoadSaveWindow/Load", "wait 3", "key M", "look"))[0];
			Assert.Contains("note_hall_chest", loaded);
			Assert.Contains("Text: \"A chest, locked.\"", loaded);
		}

		#region Rules, in process

		[Fact]
		public void LanguageFileTranslatesByIdAndByText()
		{
			// Points the resources at the Resources folder beside the test binaries.
			Engine.ResourcesRoot = Path.Combine(AppContext.BaseDirectory, "Resources");
			WelrenixLocalization localization = WelrenixLocalization.Instance;
			localization.LoadLanguage();

			// Get takes the MD5 of a key and returns null for an unknown hash. GetUnkeyed looks up
			// the plain text and hands back its input when there is no entry.
			Assert.Equal("Keep", localization.Get(localization.MD5("map_keep")));
			Assert.Null(localization.Get(localization.MD5("no such text")));
			Assert.Equal("Cells", localization.GetUnkeyed("map_cells"));
			Assert.Equal("no such text", localization.GetUnkeyed("no such text"));

			// Scan keeps the XML declaration and the comment, and translates both the attribute
			// and the element text. The expected output has name before id, which pins the
			// attribute order Scan writes.
			string scanned = localization.Scan("rooms.xml", System.Text.Encoding.UTF8.GetBytes(
				"<?xml version=\"1.0\"?>\n<!-- rooms -->\n<Scenes><Scene id=\"a\" name=\"map_keep\" /><Message>map_cells</Message></Scenes>"));
			Assert.StartsWith("<?xml version=\"1.0\"?>", scanned);
			Assert.Contains("<!-- rooms -->", scanned);
			Assert.Contains("<Scene name=\"Keep\" id=\"a\" />", scanned);
			Assert.Contains("<Message>Cells</Message>", scanned);
		}

		[Fact]
		public void MakingTheCurrentRoomCurrentAgainKeepsItsMarker()
		{
			Engine.ResourcesRoot = Path.Combine(AppContext.BaseDirectory, "Resources");
			GameObject panel = new GameObject("Panel");
			GameObject map = new GameObject("Map");
			map.transform.parent = panel.transform;
			MapLocation cell = map.AddComponent<MapLocation>();
			cell.UniqueID = "Cell";
			// The panel is inactive while MapWindow is added, so the window is activated only
			// after PanelID has been set.
			panel.SetActive(false);
			MapWindow window = panel.AddComponent<MapWindow>();
			window.PanelID = "Cells";
			panel.SetActive(true);

			// Both calls for the same id must return true, and the marker must still be set after
			// the second.
			Assert.True(window.MakeLocationCurrent("Cell") && window.MakeLocationCurrent("Cell"));
			Assert.True(cell.CurrentLocation);
			GameObject.Destroy(panel);
			// Destroy is only carried out when a frame runs, so RunFrame removes the panel before
			// the next test.
			Engine.RunFrame();
		}

		#endregion
	}
}
