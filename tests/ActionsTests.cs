using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using WELRENIX.Animation;
using WELRENIX.GameData.Serializables;
using WELRENIX.GUI;
using WELRENIX.Input;
using WELRENIX.Main;
using WELRENIX.Save;
using Xunit;
using static WELRENIX.Tests.HostRun;

namespace WELRENIX.Tests
{
	/// <summary>
	/// The scripted actions of the sample world, one group a test, played through the host; then the
	/// rules they rest on: conditions and their branches, turn counters, checklists once only,
	/// sub-actions first and cancel.
	/// </summary>
	public class ActionsTests
	{
		/// <summary>
		/// A new game without the tutorial, then the commands; "Verb item" picks the verb and clicks
		/// the item.
		/// </summary>
		private static string PlayIn(string saveDir, params string[] commands)
		{
			List<string> all = new List<string>(NewGame);
			foreach (string command in commands)
			{
				string[] words = command.Split(' ');
				// Only a two-word command whose first word starts with a capital expands: "Hit
				// cell_lamp" becomes "click Commands/Hit", "click cell_lamp", "wait 1". Lower-case
				// host commands such as "look", "wait 2", "key Escape" or "click Commands/Use"
				// pass through unchanged, and so do commands of three or more words.
				if (words.Length == 2 && char.IsUpper(words[0][0]))
					all.AddRange(new[] { "click Commands/" + words[0], "click " + words[1], "wait 1" });
				else
					all.Add(command);
			}
			// The result is the host's standard output followed by its error output.
			return HostRun.Run(saveDir, all.ToArray());
		}

		private static string Play(params string[] commands)
		{
			// A new temporary folder, so no saves or settings from another test reach this run.
			return PlayIn(HostRun.NewSaveDir(), commands);
		}

		private static int Stat(string saveDir, string id)
		{
			string stats = File.ReadAllText(Path.Combine(saveDir, "stats"));
			// Singleline lets the lazy .*? cross line breaks, so the first Value element after the
			// matching Key is taken. For example, a Key of bells_rung followed by a Value of 1
			// gives "1".
			Match value = Regex.Match(stats, "<d2p1:Key>" + id + "</d2p1:Key>.*?<d4p1:Value>(\\w+)</d4p1:Value>", RegexOptions.Singleline);
			// If the key is absent, the group is empty and int.Parse throws, which fails the test.
			return int.Parse(value.Groups[1].Value);
		}

		[Fact]
		public void StatesAlphaSpawnsAndAnimationsFollowTheActions()
		{
			// Each "look" in this script fixes one index of looks: 0 is after hitting the lamp, 1
			// after using it, 2 after the bell, 3 after hitting the rat in the hall, 4 after the
			// second Speak, and 5 after taking the rat.
			string output = Play("Hit cell_lamp", "look", "Use cell_lamp", "look", "Hit cell_door", "Hit cell_bell", "look",
				"Open cell_door", "Go cell_door", "wait 2", "Hit hall_rat", "look", "Speak hall_door", "Speak hall_door", "look",
				"Take hall_rat", "look");
			List<string> looks = Looks(output);

			Assert.Contains("cell_lamp: item dark lamp", looks[0]);
			Assert.Contains("Sound cell_dark_music plays", output);
			Assert.Contains("cell_lamp: item lamp", looks[1]);
			Assert.Contains("Sparkle\n  Graphic: sprite sparkle", looks[1]);
			// No line starting "An animation with id" may appear anywhere in the run.
			Assert.DoesNotContain("An animation with id", output);
			Assert.Equal("Dong! The bell rings out.", Text(looks[2]));
			Assert.Contains("Dust\n  Graphic: sprite dust", looks[3]);
			Assert.Equal("The rat creeps back out of its crack.", Text(looks[4]));
			Assert.DoesNotContain("hall_rat", looks[5]);
		}

		[Fact]
		public void GlobalStatesChooseTheBranches()
		{
			// The same Speak twice gives two different texts, so the first one has to leave state
			// that chooses the other branch the second time.
			List<string> looks = Looks(Play("Open cell_door", "Go cell_door", "wait 2",
				"Speak hall_rat", "look", "Speak hall_rat", "look", "Open hall_gate", "look"));

			Assert.Equal("The rat twitches its whiskers at you. A friend.", Text(looks[0]));
			Assert.Equal("The rat turns its back on you.", Text(looks[1]));
			Assert.Contains("Title: \"Locked\"", looks[2]);
		}

		[Fact]
		public void TurnCountersRepeatUntilDestroyedAndExpireOnce()
		{
			// Each Speak on the door passes a turn. While the bell swings, its text takes the
			// place of the item text on those turns. After Close, looks[4] shows the door's own
			// answer again.
			List<string> looks = Looks(Play("Use cell_bell", "look", "Speak cell_door", "look", "Speak cell_door", "look",
				"Speak cell_door", "look", "Close cell_bell", "Speak cell_door", "look"));

			Assert.Equal("You set the bell swinging.", Text(looks[0]));
			Assert.Equal("The bell creaks as it swings.", Text(looks[1]));
			Assert.Equal("The swinging bell tolls.", Text(looks[2]));
			Assert.Equal("The bell creaks as it swings.", Text(looks[3]));
			Assert.Equal("You call through the door. No one answers.", Text(looks[4]));
		}

		[Fact]
		public void RoomTurnActionsRunInTheRoomsSavedState()
		{
			// The third hit on the bell gives the achievement. In the hall, the first Speak shows
			// the guards. After leaving the hall and coming back, the same Speak gets the door's
			// plain answer.
			List<string> looks = Looks(Play("Hit cell_bell", "Hit cell_bell", "Hit cell_bell", "look",
				"Open cell_door", "Go cell_door", "wait 2", "Speak hall_door", "look",
				"Go hall_door", "wait 2", "Go cell_door", "wait 2", "Speak hall_door", "look"));

			Assert.Equal("Achievement: Bell ringer. Somewhere, guards are running.", Text(looks[0]));
			Assert.Equal("Guards tramp through the hall, looking for whoever rang the bell.", Text(looks[1]));
			Assert.Equal("The doorway does not answer.", Text(looks[2]));
		}

		[Fact]
		public void FunctionsGroupsAndClicksRunInOrderAndCancelDropsTheRest()
		{
			// The bed's first Open queues two messages: looks[0] shows the first with its continue
			// prompt, and clicking the text shows the second. A second Open finds nothing more,
			// and Eat then runs normally on the bell.
			string output = Play("Open cell_bed", "look", "click ItemText", "look", "Open cell_bed", "look",
				"Speak cell_bed", "look", "Eat cell_bell", "look");
			List<string> looks = Looks(output);

			Assert.Equal("You dig through the straw and find a scrap of paper with a hint.", Text(looks[0]));
			Assert.Contains("Continue: \"(click to continue)\"", looks[0]);
			Assert.Equal("Doors can be opened.", Text(looks[1]));
			Assert.Equal("You find nothing more in the straw.", Text(looks[2]));
			Assert.Equal("You mumble to the straw about the hall beyond the door.", Text(looks[3]));
			Assert.Contains("No messages to display", output);
			Assert.Equal("You lick the bell. It tastes of brass.", Text(looks[4]));
		}

		[Fact]
		public void ACutscenePlaysIsSkippedAndTheGameEndsBackAtTheMenu()
		{
			// looks[0] is the Sleep box, looks[1] is after confirming with the Commands bar gone,
			// looks[2] is the cutscene with only the skip dialog, looks[3] is after Skip, and
			// looks[4] is a second sleep that wakes with another text.
			string output = Play("Go cell_bed", "look", "click Button2", "wait 1", "look", "click ItemText", "look",
				"click Skip", "look", "Go cell_bed", "click Button2", "wait 1", "click ItemText", "click Skip", "look");
			List<string> looks = Looks(output);

			Assert.Contains("Title: \"Sleep\"", looks[0]);
			Assert.DoesNotContain("Commands", looks[1]);
			Assert.Contains("Picture: sprite cutscene", looks[2]);
			Assert.Contains("SkipCutsceneDialog\n    Skip: [Skip]", looks[2]);
			Assert.DoesNotContain("Hud", looks[2]);
			Assert.Contains("Commands", looks[3]);
			Assert.Equal("Achievement: Well rested.", Text(looks[3]));
			Assert.Equal("You wake from a strange dream.", Text(looks[4]));

			// A second game: the key opens the chest, the gate ends the game with the Free box,
			// and its third button leads back to the main menu.
			looks = Looks(Play("Take cell_key", "Open cell_door", "Go cell_door", "wait 2",
				"click Commands/Use", "click Inventory/Items/cell_key", "click hall_chest", "wait 2",
				"Open hall_gate", "look", "click MessageBox/Button3", "wait 3", "look"));
			Assert.Contains("Title: \"Free\"", looks[0]);
			Assert.Contains("NewGame: [New Game]", looks[1]);
		}

		[Fact]
		public void MessageDialogsHoldTheQueueUntilClosed()
		{
			// While the bell's small message box is open, the item text stays at the room's
			// opening line. Only after Button2 does the bell's answer appear.
			List<string> looks = Looks(Play("Speak cell_bell", "look", "click Button2", "wait 1", "look",
				"Take cell_key", "Take cell_bread", "click Commands/Use", "click Inventory/Items/cell_key", "click cell_bell", "wait 2",
				"click MessageBox/Button3", "wait 1", "click Commands/Use", "click Inventory/Items/cell_bread", "click cell_bell", "wait 2", "look"));

			Assert.Contains("SmallMessageBox\n    Title: \"The bell\"\n    Message: \"You ask the bell for help. Will it answer?\"", looks[0]);
			Assert.Equal("You wake up in a small stone cell.", Text(looks[0]));
			Assert.Equal("The bell keeps its silence.", Text(looks[1]));
			// The same dialog again names the item of this run.
			Assert.Contains("Message: \"You tap the bell with the bread. It rings softly.\"", looks[2]);
		}

		[Fact]
		public void EscapeOpensTheEscMenuAgainAfterAWindowOutlivesTheQueue()
		{
			// After Button3 closes the message box, Escape must still reach the Esc menu.
			List<string> looks = Looks(Play("Take cell_key", "click Commands/Use", "click Inventory/Items/cell_key", "click cell_bell", "wait 2",
				"click MessageBox/Button3", "wait 1", "key Escape", "look"));
			Assert.Contains("EscMenuDialog", looks[0]);
		}

		[Fact]
		public void StatsAchievementsAndChecklistsAreKept()
		{
			string dir = HostRun.NewSaveDir();
			// The lamp is examined twice, and the test expects one bell hit and two rooms entered
			// by the time the hall is reached.
			string output = PlayIn(dir, "Hit cell_bell", "Examine cell_lamp", "Examine cell_lamp", "Open cell_door", "Go cell_door", "wait 2");

			Assert.Equal(1, Stat(dir, "bells_rung"));
			Assert.Equal(2, Stat(dir, "rooms_entered"));
			// The checklist line must appear exactly once although the lamp was examined twice.
			Assert.Single(Regex.Matches(output, "Entry cell_lamp found and checked off Checklist examined"));
		}

		[Fact]
		public void EquippingShowsTheHiddenPlayerForFiveSeconds()
		{
			// A Hud object with InterfaceVisibility holds an inactive child named "thyself", which
			// is the object EquipItem is expected to show.
			GameObject hud = new GameObject("Hud");
			hud.AddComponent<InterfaceVisibility>();
			GameObject thyself = new GameObject("thyself");
			thyself.transform.parent = hud.transform;
			thyself.SetActive(false);

			new EquipItem { BodyPart = "back", ItemName = "cloak" }.Execute(new InteractionData("self", "cell_cloak", CommandType.Use));
			Engine.RunFrame();
			Assert.True(thyself.activeSelf);
			// Frames run until just past five seconds, counted in steps of Engine.FrameTime.
			for (float t = 0; t < 5.1f; t += Engine.FrameTime)
			{
				Engine.RunFrame();
			}
			Assert.False(thyself.activeSelf);
			Object.Destroy(hud);
			Engine.RunFrame();
		}

		[Fact]
		public void WhatHasNoSavedStateIsSkipped()
		{
			// The yard's only state is "day", and the save data is empty, so the yard has no saved
			// state to run in.
			SceneContainer rooms = new SceneContainer();
			rooms.Scenes.Add(new WELRENIX.GameData.Serializables.Scene { ID = "Yard", States = { new SceneState { ID = "day" } } });
			SceneManager.Instance.Initialize(rooms);
			PersistedData data = new PersistedData();
			data.Initialize(new List<ItemInstance>(), new List<GlobalState>(), new List<SceneData>(), false);
			SaveSystem.Instance.Initialize(data);
			GameObject yard = new GameObject("Yard");
			// The object stays inactive until the component has its ID, so the scene is only
			// enabled once it is set up.
			yard.SetActive(false);
			WelrenixScene scene = yard.AddComponent<WelrenixScene>();
			scene.ID = "Yard";
			yard.SetActive(true);
			Engine.RunFrame();

			// The saved state "default" is not one of the yard's, so the yard has none.
			scene.OnTurn();
			// SetAlpha on an item in that room must not throw; the test has no other check for
			// this step.
			new SetAlpha { ItemID = "yard_stone", Value = 0 }.Execute(new InteractionData("yard_stone", null, CommandType.Hit));
			Object.Destroy(yard);
			Engine.RunFrame();
			SaveSystem.Instance.Clear();
			Assert.Null(SaveSystem.Instance.GetSavedSceneData("Yard"));
		}

		[Fact]
		public void AnAnimationReplacedUnderItsIdLeavesTheNewerEntry()
		{
			// Two ShakeAnimations register under the same ObjectID "Camera", each getting its ID
			// before its object is activated.
			ShakeAnimation[] shakes = new ShakeAnimation[2];
			for (int i = 0; i < 2; i++)
			{
				GameObject camera = new GameObject("Camera");
				camera.SetActive(false);
				shakes[i] = camera.AddComponent<ShakeAnimation>();
				shakes[i].ObjectID = "Camera";
				camera.SetActive(true);
			}
			// Destroying the first camera must not remove the second one, which replaced it under
			// the shared id.
			Object.Destroy(shakes[0].gameObject);
			Engine.RunFrame();
			Assert.Same(shakes[1], AnimationManager.Instance.GetAnimation("Camera"));
			Object.Destroy(shakes[1].gameObject);
			Engine.RunFrame();
		}
	}
}
