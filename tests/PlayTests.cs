/*
 * Plays commands through the host from a new game and checks the text and screens they leave, then
 * resolves Use interactions in this process from a hand-built item set. Play adds a one-second
 * wait after every click but not after a look, and returns only the screens the looks printed.
 * Expect builds on Play: each array's first string is the expected text and the rest are its
 * clicks, compared case-insensitively as part of that screen's item text. The Use region gives
 * each item one "default" state whose interactions only show a message, so Resolve can name the
 * interaction picked by the message it carries.
 */
using System.Collections.Generic;
using WELRENIX.GameData.Serializables;
using WELRENIX.Input;
using WELRENIX.Input.Commands;
using WELRENIX.Main;
using WELRENIX.Save;
using Xunit;
using static WELRENIX.Tests.HostRun;

namespace WELRENIX.Tests
{
	/// <summary>
	/// Play: verbs and objects picked in the room's HUD, every command resolved through the data's
	/// interactions or the default messages, the inventory and the turn count; then Use's lookup
	/// rules in this process.
	/// </summary>
	public class PlayTests
	{
		/// <summary>
		/// A new game, then each click followed by a second of play; "look" shows the screen.
		/// Returns the screens shown, in order.
		/// </summary>
		private static string[] Play(params string[] clicks)
		{
			List<string> commands = new List<string>(NewGame);
			foreach (string click in clicks)
			{
				commands.Add(click);
				// Clicks that are already "wait 1" also get a wait, so they double the time.
				if (click != "look")
				{
					commands.Add("wait 1");
				}
			}
			return Looks(HostRun.Run(HostRun.NewSaveDir(), commands.ToArray())).ToArray();
		}

		/// <summary>
		/// Runs each command (its clicks, then a look) and checks the item text it leaves.
		/// </summary>
		private static void Expect(params string[][] commands)
		{
			List<string> clicks = new List<string>();
			foreach (string[] command in commands)
			{
				// command[1..] skips the expected text at index 0.
				clicks.AddRange(command[1..]);
				clicks.Add("look");
			}
			string[] screens = Play(clicks.ToArray());
			for (int i = 0; i < commands.Length; i++)
			{
				// There is exactly one look per command, so screen i belongs to command i.
				Assert.Contains(commands[i][0].ToLowerInvariant(), Text(screens[i]).ToLowerInvariant());
			}
		}

		[Fact]
		public void ExamineShowsTheObjectsOrTheRoomsText()
		{
			// Examine works on an object, on the ground where the room's text shows, and from the
			// popup after the object is selected.
			Expect(new[] { "A heavy wooden door. It is closed.", "click Examine", "click cell_door" },
				new[] { "Nothing here catches your eye.", "click Examine", "click Ground" },
				new[] { "An oil lamp gives a dim light.", "click cell_lamp", "click Popup/Verbs/Examine" });
		}

		[Fact]
		public void EachVerbRunsItsInteractionOrTheDefaultMessageWithTheObjectsName()
		{
			// Order matters because state carries over. Hitting the lamp puts it out, so the later
			// Speak names the "dark lamp" and Use relights it. The door stays closed until the
			// last Open, so Close and Go still see it closed.
			Expect(new[] { "Hitting the door would do no good.", "click Hit", "click cell_door" },
				new[] { "You knock the lamp. Its flame goes out.", "click Hit", "click cell_lamp" },
				new[] { "You call through the door. No one answers.", "click Speak", "click cell_door" },
				new[] { "The dark lamp does not answer.", "click Speak", "click cell_lamp" },
				new[] { "It is already closed.", "click Close", "click cell_door" },
				new[] { "The door is closed.", "click Go", "click cell_door" },
				new[] { "You eat the bread. It is very stale.", "click Eat", "click cell_bread" },
				new[] { "You turn up the wick. The lamp burns again.", "click Use", "click cell_lamp" },
				new[] { "Nothing happens.", "click Use", "click cell_door" },
				new[] { "The door creaks open.", "click Open", "click cell_door" });
		}

		[Fact]
		public void ADoubleClickRunsTheObjectsOrTheRoomsCommand()
		{
			// A double click runs the object's own command: the door opens, and the ground shows
			// the room's text.
			Expect(new[] { "The door creaks open.", "dclick cell_door" },
				new[] { "Nothing here catches your eye.", "dclick Ground" });
		}

		[Fact]
		public void ATakenItemShowsInTheInventoryAndIsNotTakenTwice()
		{
			// The second Take picks the key from the inventory and must not take it twice.
			string[] screens = Play("click Take", "click cell_key", "look", "click Take", "click Inventory/Items/cell_key", "look");
			Assert.Contains("You take the key.", screens[0]);
			Assert.Contains("Inventory\n    Items\n      cell_key: item key", screens[0]);
			Assert.Contains("You already have that.", Text(screens[1]));
		}

		[Fact]
		public void AHeldItemAsksForASecondObjectAndIsUsedOnItOrOnTheRoom()
		{
			// The third command has only the door click: it finishes the Use still waiting for a
			// second object, while the last one uses the key on the room.
			Expect(new[] { "You take the key.", "click Take", "click cell_key" },
				new[] { "Use the key with what?", "click Use", "click Inventory/Items/cell_key" },
				new[] { "The key does not fit the lock of the door.", "click cell_door" },
				new[] { "You scratch a mark into the wall with the key.", "click Use", "click Inventory/Items/cell_key", "click Ground" });
		}

		[Fact]
		public void EquipAndUnequipGoThroughTheItemsOwnUse()
		{
			string[] screens = Play("click Take", "click cell_cloak", "click Equip", "click Inventory/Items/cell_cloak", "wait 1", "look",
				"click Unequip", "click Inventory/Items/cell_cloak", "wait 1", "look", "click Unequip", "click Inventory/Items/cell_cloak", "look",
				"click Use", "dclick Inventory/Items/cell_cloak", "look");
			Assert.Contains("You put on the cloak.", screens[0]);
			Assert.Contains("Equipped: \"equipped\"", screens[0]);
			Assert.Contains("Image: sprite cloak_worn", screens[0]);
			Assert.Contains("You take off the cloak.", screens[1]);
			Assert.DoesNotContain("Equipped:", screens[1]);
			// The trailing "\n" keeps "cloak_worn" from matching.
			Assert.Contains("Image: sprite cloak\n", screens[1]);
			Assert.Contains("You are not wearing the cloak.", screens[2]);
			// A double click on the held item while Use waits uses it by itself, "self" being the player.
			Assert.Contains("You put on the cloak.", screens[3]);
		}

		[Fact]
		public void ObjectsAreSelectedPromptedAndCancelledAsThePlayerClicks()
		{
			// A second click on the selected door deselects it and closes the popup. Mouse1 then
			// cancels the waiting Use, clearing the selection, the checked verb and the text.
			string[] screens = Play("click cell_door", "look", "click cell_door", "look",
				"click Take", "click cell_key", "click Use", "click Inventory/Items/cell_key", "look", "key Mouse1", "look");
			Assert.Contains("cell_door: item door (selected)", screens[0]);
			Assert.Contains("Popup\n    Verbs\n      Examine: ( )", screens[0]);
			Assert.DoesNotContain("(selected)", screens[1]);
			Assert.DoesNotContain("Popup", screens[1]);
			Assert.Contains("Use: (x)", screens[2]);
			Assert.Contains("cell_key: item key (selected)", screens[2]);
			Assert.DoesNotContain("(selected)", screens[3]);
			Assert.DoesNotContain("(x)", screens[3]);
			Assert.Contains("Text: \"\"", screens[3]);
		}

		[Fact]
		public void TheBarShowsTheWaitingVerbWhereverPickedAndItRuns()
		{
			// Examine picked while Use waits runs on the door; a verb picked in the ground's popup
			// then shows as checked on the Commands bar.
			string[] screens = Play("click Take", "click cell_key", "click Use", "click Inventory/Items/cell_key",
				"click Examine", "click cell_door", "look", "click Ground", "click Popup/Verbs/Hit", "look");
			Assert.Contains("A heavy wooden door. It is closed.", Text(screens[0]));
			Assert.Contains("Commands\n    Examine: ( )\n    Use: ( )\n    Take: ( )\n    Hit: (x)", screens[1]);
		}

		[Fact]
		public void EachCommandsTurnCostCountsInTheSavedTurns()
		{
			// Three commands, then saving to an empty slot and loading it back. The loaded screen
			// shows 2 turns, so the three commands do not cost the same.
			string[] screens = Play("click Examine", "click cell_door", "click Go", "click cell_lamp", "click Take", "click cell_key",
				"key Escape", "click EscMenuDialog/Save", "click EmptySlot", "click LoadSaveWindow/Save",
				"key Escape", "click EscMenuDialog/Load", "look");
			Assert.Contains("Turns: 2\"", screens[0]);
		}

		#region Use's lookup rules

		/// <summary>
		/// Builds a Use interaction matched by activator id or by activator type; its single
		/// message names the case, so Resolve can tell which one was picked.
		/// </summary>
		private static Interaction Use(string activator, string type, InverseType inverse, string text)
		{
			Interaction interaction = new Interaction { Command = CommandType.Use, Activator = activator, ActivatorType = type, Inverse = inverse };
			ShowMessage message = new ShowMessage();
			message.Messages.Add(text);
			interaction.Actions.Add(message);
			return interaction;
		}

		private static Item Thing(string id, string type, params Interaction[] interactions)
		{
			ItemState state = new ItemState { ID = "default", Name = id, Type = type };
			state.Interactions.AddRange(interactions);
			Item item = new Item { ID = id };
			item.States.Add(state);
			return item;
		}

		/// <summary>
		/// primary is the item used and secondary the target, which can be null. The result is null
		/// when no interaction matches.
		/// </summary>
		private static string Resolve(string primary, string secondary)
		{
			Interaction interaction = new GameCommandUse().GetInteraction(new InteractionData(primary, secondary, CommandType.Use));
			return interaction == null ? null : ((ShowMessage)interaction.Actions[0]).Messages[0];
		}

		[Fact]
		public void UseTriesTheActivatorThenItsTypeThenAnyItemAndFlipsOnlyWhereAllowed()
		{
			ItemContainer items = new ItemContainer();
			// The chest lists "anyitem" first, so the results below show that the match is not
			// taken in list order.
			items.Items.Add(Thing("chest", "",
				Use("anyitem", null, InverseType.no, "any"),
				Use(null, "metal", InverseType.no, "type"),
				Use("key", null, InverseType.no, "activator")));
			items.Items.Add(Thing("key", "metal"));
			items.Items.Add(Thing("nail", "metal"));
			items.Items.Add(Thing("coin", ""));
			items.Items.Add(Thing("bread", "", Use("key", null, InverseType.yes, "inverse allowed")));
			items.Items.Add(Thing("rope", "", Use("key", null, InverseType.no, "normal only")));
			items.Items.Add(Thing("box", "", Use("key", null, InverseType.only, "inverse only")));
			items.Items.Add(Thing("lamp", "", Use("self", null, InverseType.no, "by itself")));
			items.Items.Add(Thing("stone", ""));
			items.Items.Add(Thing("self", ""));
			ItemManager.Instance.Initialize(items);
			List<ItemInstance> instances = new List<ItemInstance>();
			foreach (Item item in items.Items)
			{
				// Each instance reuses the item's ID as its unique id and starts in the "default"
				// state.
				instances.Add(new ItemInstance { UniqueID = item.ID, StaticID = item.ID, StateID = "default" });
			}
			PersistedData data = new PersistedData();
			data.Initialize(instances, new List<WELRENIX.GameData.Serializables.GlobalState>(), new List<SceneData>(), false);
			SaveSystem.Instance.Initialize(data);

			// An exact activator beats the activator's type, which beats "anyitem": key is an
			// exact match, nail only shares key's type "metal", and coin matches only "anyitem".
			Assert.Equal("activator", Resolve("key", "chest"));
			Assert.Equal("type", Resolve("nail", "chest"));
			Assert.Equal("any", Resolve("coin", "chest"));

			// Inverse decides whether the pair counts when swapped. Used as bread on key, only
			// bread holds a key interaction: yes lets that count, no does not, and only counts it
			// swapped but not as given.
			Assert.Equal("inverse allowed", Resolve("key", "bread"));
			Assert.Equal("inverse allowed", Resolve("bread", "key"));
			Assert.Equal("normal only", Resolve("key", "rope"));
			Assert.Null(Resolve("rope", "key"));
			Assert.Null(Resolve("key", "box"));
			Assert.Equal("inverse only", Resolve("box", "key"));

			// With no target, an interaction whose activator is "self" matches; stone has none, so
			// nothing is found.
			Assert.Equal("by itself", Resolve("lamp", null));
			Assert.Null(Resolve("stone", null));
		}

		#endregion
	}
}
