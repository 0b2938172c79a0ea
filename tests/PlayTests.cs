using System.Collections.Generic;
using WELRENIX.GameData.Serializables;
using WELRENIX.Input;
using WELRENIX.Input.Commands;
using WELRENIX.Main;
using WELRENIX.Save;
using Xunit;

namespace WELRENIX.Tests
{
	/// <summary>
	/// Play: verbs and objects picked in the room's HUD, every command resolved through the data's
	/// interactions or the default messages, the inventory and the turn count; then Use's lookup
	/// rules in this process.
	/// </summary>
	public class PlayTests
	{
		private static readonly string[] NewGame = { "click NewGame", "click OK", "wait 3", "click Tips/SmallTip/Panel/OK", "wait 1" };

		/// <summary>
		/// A new game, then each click followed by a second of play, then a look at the screen.
		/// </summary>
		private static string Play(params string[] clicks)
		{
			List<string> commands = new List<string>(NewGame);
			foreach (string click in clicks)
			{
				commands.Add(click);
				commands.Add("wait 1");
			}
			commands.Add("look");
			return HostRun.Run(HostRun.NewSaveDir(), commands.ToArray());
		}

		/// <summary>
		/// The item text on the last screen shown.
		/// </summary>
		private static string Text(string output)
		{
			string screen = output.Substring(output.LastIndexOf("> look"));
			int start = screen.IndexOf("ItemText");
			return screen.Substring(start, screen.IndexOf('\n', screen.IndexOf("Text: ", start)) - start);
		}

		[Theory]
		[InlineData("A heavy wooden door. It is closed.", "click Examine", "click cell_door")]
		[InlineData("Nothing here catches your eye.", "click Examine", "click Ground")]
		[InlineData("Hitting the door would do no good.", "click Hit", "click cell_door")]
		[InlineData("You knock the lamp. Its flame goes out.", "click Hit", "click cell_lamp")]
		[InlineData("You call through the door. No one answers.", "click Speak", "click cell_door")]
		[InlineData("The lamp does not answer.", "click Speak", "click cell_lamp")]
		[InlineData("The door creaks open.", "click Open", "click cell_door")]
		[InlineData("You can't open the lamp.", "click Open", "click cell_lamp")]
		[InlineData("It is already closed.", "click Close", "click cell_door")]
		[InlineData("You can't close the lamp.", "click Close", "click cell_lamp")]
		[InlineData("The door is closed.", "click Go", "click cell_door")]
		[InlineData("The lamp leads nowhere.", "click Go", "click cell_lamp")]
		[InlineData("You eat the bread. It is very stale.", "click Eat", "click cell_bread")]
		[InlineData("the door", "click Eat", "click cell_door")]
		[InlineData("You turn down the wick until the flame dies.", "click Use", "click cell_lamp")]
		[InlineData("Nothing happens.", "click Use", "click cell_door")]
		[InlineData("The door creaks open.", "dclick cell_door")]
		[InlineData("Nothing here catches your eye.", "dclick Ground")]
		[InlineData("An oil lamp gives a dim light.", "click cell_lamp", "click Popup/Verbs/Examine")]
		public void EachVerbShowsItsInteractionOrTheDefaultMessageWithTheObjectsName(string text, params string[] clicks)
		{
			Assert.Contains(text.ToLowerInvariant(), Text(Play(clicks)).ToLowerInvariant());
		}

		[Fact]
		public void ATakenItemShowsInTheInventoryAndIsNotTakenTwice()
		{
			string output = Play("click Take", "click cell_key", "look", "click Take", "click Inventory/Items/cell_key");
			string taken = output.Substring(output.IndexOf("> look"));
			Assert.Contains("You take the key.", taken);
			Assert.Contains("Inventory\n    Items\n      cell_key: item key", taken.Replace("\r", ""));
			Assert.Contains("You already have that.", Text(output));
		}

		[Theory]
		[InlineData("The key does not fit the lock of the door.", "click cell_door")]
		[InlineData("You hold it up to the lamp. It shows nothing new.", "click cell_lamp")]
		[InlineData("You scratch a mark into the wall with the key.", "click Ground")]
		[InlineData("You break the stale bread with the key.", "click Inventory/Items/cell_bread")]
		public void AHeldItemIsUsedOnAnObjectByItsIdTypeAnyItemOrTheRoom(string text, string target)
		{
			Assert.Contains(text, Text(Play("click Take", "click cell_key", "click Take", "click cell_bread",
				"click Use", "click Inventory/Items/cell_key", target)));
		}

		[Fact]
		public void TwoHeldItemsAreUsedInTheInverseOrderWhereTheDataAllowsIt()
		{
			Assert.Contains("You break the stale bread with the key.", Text(Play("click Take", "click cell_key", "click Take", "click cell_bread",
				"click Use", "click Inventory/Items/cell_bread", "click Inventory/Items/cell_key")));
		}

		[Fact]
		public void EquipAndUnequipGoThroughTheItemsOwnUse()
		{
			string output = Play("click Take", "click cell_cloak", "click Equip", "click Inventory/Items/cell_cloak", "wait 1", "look",
				"click Unequip", "click Inventory/Items/cell_cloak", "wait 1", "look", "click Unequip", "click Inventory/Items/cell_cloak");
			string[] screens = output.Replace("\r", "").Split("> look");
			Assert.Contains("You put on the cloak.", screens[1]);
			Assert.Contains("Equipped: \"equipped\"", screens[1]);
			Assert.Contains("Image: sprite cloak_worn", screens[1]);
			Assert.Contains("You take off the cloak.", screens[2]);
			Assert.Contains("Equipped: \"\"", screens[2]);
			Assert.Contains("Image: sprite cloak\n", screens[2]);
			Assert.Contains("You are not wearing the cloak.", screens[3]);
		}

		[Fact]
		public void ObjectsAreSelectedPromptedAndCancelledAsThePlayerClicks()
		{
			string output = Play("click cell_door", "look", "click cell_door", "look",
				"click Take", "click cell_key", "click Use", "click Inventory/Items/cell_key", "look", "key Mouse1");
			string[] screens = output.Replace("\r", "").Split("> look");
			Assert.Contains("cell_door: item door (selected)", screens[1]);
			Assert.Contains("Popup\n    Verbs\n      Examine: ( )", screens[1]);
			Assert.DoesNotContain("(selected)", screens[2]);
			Assert.DoesNotContain("Popup", screens[2]);
			Assert.Contains("Use the key with what?", screens[3]);
			Assert.Contains("Use: (x)", screens[3]);
			Assert.Contains("cell_key: item key (selected)", screens[3]);
			Assert.DoesNotContain("(selected)", screens[4]);
			Assert.DoesNotContain("(x)", screens[4]);
			Assert.Contains("Text: \"\"", screens[4]);
		}

		[Fact]
		public void EachCommandsTurnCostCountsInTheSavedTurns()
		{
			string output = Play("click Examine", "click cell_door", "click Go", "click cell_lamp", "click Take", "click cell_key",
				"key Escape", "click EscMenuDialog/Save", "click EmptySlot", "click LoadSaveWindow/Save",
				"key Escape", "click EscMenuDialog/Load");
			Assert.Contains("Turns: 2\"", output.Substring(output.LastIndexOf("> look")));
		}

		#region Use's lookup rules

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

		private static string Resolve(string primary, string secondary)
		{
			Interaction interaction = new GameCommandUse().GetInteraction(new InteractionData(primary, secondary, CommandType.Use));
			return interaction == null ? null : ((ShowMessage)interaction.Actions[0]).Messages[0];
		}

		[Fact]
		public void UseTriesTheActivatorThenItsTypeThenAnyItemAndFlipsOnlyWhereAllowed()
		{
			ItemContainer items = new ItemContainer();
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
			ItemManager.Instance.Initialize(items);
			List<ItemInstance> instances = new List<ItemInstance>();
			foreach (Item item in items.Items)
			{
				instances.Add(new ItemInstance { UniqueID = item.ID, StaticID = item.ID, StateID = "default" });
			}
			PersistedData data = new PersistedData();
			data.Initialize(instances, new List<WELRENIX.GameData.Serializables.GlobalState>(), new List<SceneData>(), false);
			SaveSystem.Instance.Initialize(data);

			Assert.Equal("activator", Resolve("key", "chest"));
			Assert.Equal("type", Resolve("nail", "chest"));
			Assert.Equal("any", Resolve("coin", "chest"));

			Assert.Equal("inverse allowed", Resolve("key", "bread"));
			Assert.Equal("inverse allowed", Resolve("bread", "key"));
			Assert.Equal("normal only", Resolve("key", "rope"));
			Assert.Null(Resolve("rope", "key"));
			Assert.Null(Resolve("key", "box"));
			Assert.Equal("inverse only", Resolve("box", "key"));

			Assert.Equal("by itself", Resolve("lamp", null));
			Assert.Null(Resolve("stone", null));
		}

		#endregion
	}
}
