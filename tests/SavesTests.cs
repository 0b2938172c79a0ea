/*
 * Drives the game with scripted player commands and checks the text each run prints. Most tests
 * give HostRun.Run a save folder and a command list, then cut the returned transcript at a command
 * with After or Between and look for lines in that slice. A test checks what outlives a run by
 * passing the same folder from NewSaveDir to a second Run, for example a save slot or an earned
 * achievement. The two in-process tests skip the host and call SaveSystem and SaveManager
 * directly, after StartInProcess. Each of them ends with Clear, so the singleton's state does not
 * carry into the next test.
 */
using UnityEngine;
using WELRENIX.Main;
using WELRENIX.Save;
using WELRENIX.ThirdPartyInterfaces;
using Xunit;
using static WELRENIX.Tests.HostRun;

namespace WELRENIX.Tests
{
	/// <summary>
	/// Saves and leaving: saving into a new and a used slot and loading in the next run, deleting,
	/// the autosave, the Esc menu, quitting, game over and stats that outlive the run; then the save
	/// system's rules in this process.
	/// </summary>
	public class SavesTests
	{
		[Fact]
		public void SavedGameLoadsInTheNextRunWithItsRoomStatesInventoryAndTurns()
		{
			string dir = HostRun.NewSaveDir();
			// The script saves twice. The first save goes into EmptySlot after one turn and
			// creates Slot1; the second overwrites Slot1 after the second turn. It then reopens
			// the save window, so the last look shows the slot list as it now stands.
			string first = HostRun.Run(dir, NewGameThen(
				"click Hit", "click cell_lamp", "wait 2",
				"key Escape", "click EscMenuDialog/Save", "click EmptySlot", "click LoadSaveWindow/Save", "wait 1",
				"click Take", "click cell_key", "wait 2",
				"key Escape", "click EscMenuDialog/Save", "click Slot1", "click LoadSaveWindow/Save", "wait 1",
				"key Escape", "click EscMenuDialog/Save", "look"));
			string window = After(first, "look");
			// The trailing quote in "Turns: 2\"" stops a count such as 20 from matching. A
			// still-empty slot and no Slot2 show that the second save replaced Slot1 and did not
			// add a slot.
			Assert.Contains("EmptySlot: ( )", window);
			Assert.Contains("Title: \"Cell\"", window);
			Assert.Contains("Turns: 2\"", window);
			Assert.DoesNotContain("Slot2", window);

			// A second run on the same folder loads Slot1 from the main menu. The room must show
			// both the dark lamp and the key in the inventory, the results of both turns made
			// before the second save.
			string second = HostRun.Run(dir, "click Load", "dclick Slot1", "wait 3", "look");
			string room = After(second, "look");
			Assert.Contains("cell_lamp: item dark lamp", room);
			Assert.Contains("Inventory", room);
			Assert.Contains("cell_key: item key", room);
		}

		[Fact]
		public void ASaveIsDeletedOnlyAfterConfirming()
		{
			string dir = HostRun.NewSaveDir();
			// This run only leaves one saved slot on disk, which the next run lists as Slot1.
			HostRun.Run(dir, NewGameThen("key Escape", "click EscMenuDialog/Save", "dclick EmptySlot", "wait 1"));

			// The delete confirmation is answered three ways in one run, with Button1, then Close,
			// then Button2, and a look follows each answer.
			string screen = HostRun.Run(dir, "click Load",
				"click Slot1/Delete", "look", "click MessageBox/Button1", "wait 1", "look",
				"click Slot1/Delete", "click MessageBox/Close", "wait 1", "look",
				"click Slot1/Delete", "click MessageBox/Button2", "wait 1", "look");
			// Button1 and Close both leave Slot1 listed; Slot1 disappears only after Button2.
			Assert.Contains("This saved game will be permanently deleted. Do you wish to continue?", Between(screen, "look", "click MessageBox/Button1"));
			Assert.Contains("Slot1: ( )", Between(screen, "wait 1", "click Slot1/Delete"));
			Assert.DoesNotContain("DELETE GAME", Between(screen, "click MessageBox/Close", "click Slot1/Delete"));
			Assert.Contains("Slot1: ( )", Between(screen, "click MessageBox/Close", "click Slot1/Delete"));
			Assert.DoesNotContain("Slot1", After(screen, "click MessageBox/Button2"));
		}

		[Fact]
		public void EnteringTheHallAutosavesOnceForItsQueue()
		{
			string dir = HostRun.NewSaveDir();
			string screen = HostRun.Run(dir, NewGameThen(
				"click Open", "click cell_door", "wait 2", "click Go", "click cell_door", "wait 3",
				"click Examine", "click hall_chest", "wait 2",
				"key Escape", "click EscMenuDialog/Load", "look"));
			// The script keeps acting in the hall after entering it, yet only one "Game saved to"
			// line appears, so the autosave fires on entry and not on every later turn.
			Assert.Equal(1, Count(screen, "Game saved to"));
			Assert.Contains("Autosave.welrenix", screen);
			Assert.Contains("Title: \"Autosave: Hall\"", After(screen, "look"));
		}

		[Fact]
		public void EscMenuReturnsAndAsksBeforeLeavingAnUnsavedGame()
		{
			string screen = HostRun.Run(HostRun.NewSaveDir(), NewGameThen(
				"key Escape", "click EscMenuDialog/Return", "wait 1", "look",
				"click Hit", "click cell_lamp", "wait 2",
				"key Escape", "click EscMenuDialog/MainMenu", "look", "click MessageBox/Button1", "wait 1",
				"click EscMenuDialog/MainMenu", "click MessageBox/Button2", "wait 3", "look"));
			Assert.DoesNotContain("EscMenuDialog", Between(screen, "wait 1", "click Hit"));
			// After a turn the game is unsaved, so MainMenu warns first. The script clicks
			// EscMenuDialog/MainMenu again without pressing Escape, so it relies on Button1
			// leaving the Esc menu open; Button2 then leaves for the menu.
			Assert.Contains("Your game has not been saved and will be lost.", Between(screen, "click EscMenuDialog/MainMenu", "click MessageBox/Button1"));
			string menu = After(screen, "click MessageBox/Button2");
			Assert.Contains("NewGame: [New Game]", menu);
			Assert.DoesNotContain("cell_lamp", menu);
		}

		[Fact]
		public void QuitFromTheEscMenuEndsTheHostAfterConfirming()
		{
			string screen = HostRun.Run(HostRun.NewSaveDir(), NewGameThen(
				"click Hit", "click cell_lamp", "wait 2",
				"key Escape", "click EscMenuDialog/Quit", "look", "click MessageBox/Button2", "look"));
			Assert.Contains("Title: \"QUIT\"", After(screen, "look"));
			// The script holds two looks, but only the first prints "> look", because the host has
			// ended before the second runs.
			Assert.Equal(1, Count(screen, "> look"));
		}

		[Fact]
		public void QuitFromTheMainMenuEndsTheHost()
		{
			string screen = HostRun.Run(HostRun.NewSaveDir(), "click Quit", "look", "click GameShutdownDialog/Quit", "look");
			Assert.Contains("Are you sure you wish to quit the game?", screen);
			Assert.Equal(1, Count(screen, "> look"));
		}

		[Fact]
		public void GameOverReturnsToTheMainMenu()
		{
			string screen = HostRun.Run(HostRun.NewSaveDir(), NewGameThen(
				"click Eat", "click cell_lamp", "wait 3", "look", "click GameOverDialog/OK", "wait 3", "look"));
			Assert.Contains("GameOverDialog", Between(screen, "look", "click GameOverDialog/OK"));
			string menu = After(screen, "click GameOverDialog/OK");
			Assert.Contains("NewGame: [New Game]", menu);
			Assert.DoesNotContain("cell_lamp", menu);
		}

		[Fact]
		public void AnAchievementAwardedInOneRunIsStillAwardedInTheNext()
		{
			string dir = HostRun.NewSaveDir();
			HostRun.Run(dir, NewGameThen("click Hit", "click cell_lamp", "wait 2"));

			// The second run never starts a game, so the achievement can only come from what the
			// first run kept in the folder.
			string screen = HostRun.Run(dir, "click Options", "click Achievements", "wait 1", "look");
			Assert.Contains("Picture: sprite achievement_lamp", After(screen, "look"));
		}

		#region Rules, in process

		[Fact]
		public void IronManGameRefusesToSave()
		{
			StartInProcess();
			// UpdateTurnCount(1) makes the game dirty before the save. Finding no file while the
			// game is still dirty therefore shows the save was refused, not merely unneeded.
			SaveSystem.Instance.Initialize(new PersistedData { IronManMode = true, Difficulty = "Medium" });
			SaveSystem.Instance.UpdateTurnCount(1);

			SaveSystem.Instance.Save(NewSave("Iron"));

			Assert.Empty(SaveManager.Instance.GetSaveFiles());
			Assert.True(SaveSystem.Instance.IsSaveDirty);
			SaveSystem.Instance.Clear();
		}

		[Fact]
		public void ASaveMakesTheGameCleanUntilTheNextTurn()
		{
			StartInProcess();
			SaveSystem.Instance.Initialize(new PersistedData { Difficulty = "Medium" });
			SaveSystem.Instance.UpdateTurnCount(1);

			SaveSystem.Instance.Save(NewSave("Clean"));
			Assert.False(SaveSystem.Instance.IsSaveDirty);
			// NewSave reads Turns from Data.NumTurns, which is 1 after the single
			// UpdateTurnCount(1).
			Assert.Equal(1, SaveManager.Instance.GetSaveFile("Clean").Turns);

			// One more turn marks the game dirty again, even though nothing has been saved since.
			SaveSystem.Instance.UpdateTurnCount(1);
			Assert.True(SaveSystem.Instance.IsSaveDirty);
			SaveSystem.Instance.Clear();
		}

		#endregion

		/// <summary>
		/// A save folder of its own and a save adapter, as the game-wide objects give.
		/// </summary>
		private static void StartInProcess()
		{
			// A fresh folder for each call means GetSaveFiles sees only the files that this test
			// wrote.
			Engine.PersistentDataPath = HostRun.NewSaveDir();
			// The adapter is created only when GameController finds none, so later tests reuse the
			// one made first.
			if (GameController.Instance.GetObject<ISaveAdapter>() == null)
			{
				WelrenixBase.CreateInstance<FileSaveAdapter>();
			}
		}

		/// <summary>
		/// Fills a GameSave from SaveSystem.Instance.Data, so it must come after Initialize and any
		/// UpdateTurnCount. ID and file name are both id, with the .welrenix extension, in
		/// SaveManager's SavePath.
		/// </summary>
		private static GameSave NewSave(string id)
		{
			GameSave save = new GameSave();
			save.ID = id;
			save.Difficulty = SaveSystem.Instance.Data.Difficulty;
			save.TotalPlayTime = SaveSystem.Instance.Data.TotalPlayTime;
			save.Turns = SaveSystem.Instance.Data.NumTurns;
			save.Info = new FileData();
			save.Info.FileName = id;
			save.Info.Extension = ".welrenix";
			save.Info.Directory = SaveManager.Instance.SavePath;
			return save;
		}

		private static int Count(string text, string part)
		{
			int count = 0;
			// Searching again from the end of each match counts only non-overlapping matches; for
			// example, "aa" in "aaaa" counts 2, not 3.
			for (int at = text.IndexOf(part); at >= 0; at = text.IndexOf(part, at + part.Length))
			{
				count++;
			}
			return count;
		}
	}
}
