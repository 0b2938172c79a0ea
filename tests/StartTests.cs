/*
 * Checks the way into a game from the main menu: the new-game dialog and its defaults, the choice
 * of difficulty, Cancel, and the Tutorial button. Each test runs the host on its own fresh save
 * folder and reads slices of the transcript. EnterText and TutorialTip are the exact lines matched
 * in the first room; the tip's presence tells whether the tutorial is active.
 */
using Xunit;
using static WELRENIX.Tests.HostRun;

namespace WELRENIX.Tests
{
	/// <summary>
	/// The start: the main menu, a new game from it into the first room, its cancel and the
	/// tutorial. SG_tutorial_active shows through the tip the first room gives in tutorial mode.
	/// </summary>
	public class StartTests
	{
		private const string EnterText = "Text: \"You wake up in a small stone cell.\"";
		private const string TutorialTip = "Message: \"Pick a command, then click something in the room.\"";

		[Fact]
		public void MainMenuShowsItsButtons()
		{
			string screen = HostRun.Run(HostRun.NewSaveDir(), "look");
			Assert.Contains("NewGame: [New Game]", screen);
			Assert.Contains("Quit: [Quit]", screen);
		}

		[Fact]
		public void NewGameOnMediumWithTheTutorialShowsTheFirstRoomAndItsTip()
		{
			// The first look comes before OK, so Medium and Tutorial being checked are the
			// dialog's defaults.
			string screen = HostRun.Run(HostRun.NewSaveDir(), "click NewGame", "look", "click OK", "wait 3", "look");
			string dialog = Between(screen, "look", "click OK");
			Assert.Contains("Medium: (x)", dialog);
			Assert.Contains("Tutorial: (x)", dialog);

			// The chosen difficulty names the directory the item instances are loaded from.
			Assert.Contains("Loading file ItemInstances from directory Medium", screen);
			string room = After(screen, "wait 3");
			Assert.Contains("cell_door: item door", room);
			Assert.Contains(EnterText, room);
			Assert.Contains(TutorialTip, room);
		}

		[Fact]
		public void NewGameOnHardWithoutTheTutorialShowsTheFirstRoomWithoutTip()
		{
			// Clicking NewGameDialog/Tutorial clears the default check, so this Hard game shows
			// the entry text but no tip.
			string screen = HostRun.Run(HostRun.NewSaveDir(), "click NewGame", "click Hard", "click NewGameDialog/Tutorial", "click OK", "wait 3", "look");
			Assert.Contains("Loading file ItemInstances from directory Hard", screen);
			string room = After(screen, "wait 3");
			Assert.Contains(EnterText, room);
			Assert.DoesNotContain(TutorialTip, room);
		}

		[Fact]
		public void CancelGoesBackToTheMenuAndStartsNothing()
		{
			string screen = HostRun.Run(HostRun.NewSaveDir(), "click NewGame", "click Cancel", "wait 3", "look");
			string after = After(screen, "click Cancel");
			Assert.DoesNotContain("NewGameDialog", after);
			Assert.Contains("NewGame: [New Game]", after);
			// These checks cover the whole transcript, so no item load and no room item may appear
			// at any point after Cancel.
			Assert.DoesNotContain("ItemInstances", screen);
			Assert.DoesNotContain("cell_door", screen);
		}

		[Fact]
		public void TutorialStartsTheTutorialWorld()
		{
			// The Tutorial button starts a game without the dialog and loads from its own Tutorial
			// directory.
			string screen = HostRun.Run(HostRun.NewSaveDir(), "click Tutorial", "wait 3", "look");
			Assert.Contains("Loading file ItemInstances from directory Tutorial", screen);
			string room = After(screen, "wait 3");
			Assert.Contains(EnterText, room);
			Assert.Contains(TutorialTip, room);
		}

		[Fact]
		public void TutorialAfterAGameLeftForTheMenuStartsOneGame()
		{
			string screen = HostRun.Run(HostRun.NewSaveDir(), NewGameThen("key Escape", "click MainMenu", "wait 3", "click Tutorial", "wait 3"));
			// Starting the tutorial after a game was left for the menu must print no line marked
			// [error].
			Assert.DoesNotContain("[error]", After(screen, "click Tutorial"));
		}
	}
}
