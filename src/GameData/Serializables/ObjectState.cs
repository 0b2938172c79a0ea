using System.Collections.Generic;
using System.Xml.Serialization;
using WELRENIX.Input;
using WELRENIX.Main;

namespace WELRENIX.GameData.Serializables
{
	/// <summary>
	/// One state of an item or a scene: its name and description, its interactions and the
	/// script functions local to it.
	/// </summary>
	public class ObjectState
	{
		[XmlAttribute("id")]
		public string ID = string.Empty;
		// Name must stay the first element, the localization reads it right after <State>.
		[XmlElement("Name")]
		public string Name = string.Empty;
		[XmlElement("Description")]
		public string Description = string.Empty;
		/// <summary>
		/// A CommandType name, run when the object is double clicked.
		/// </summary>
		[XmlElement("DoubleClickCommand")]
		public string DoubleClickCommand = "None";
		/// <summary>
		/// Matched against the activator type of "use ... with" interactions.
		/// </summary>
		[XmlAttribute("type")]
		public string Type = string.Empty;
		[XmlElement("Interaction")]
		public List<Interaction> Interactions = new List<Interaction>();
		[XmlElement("ScriptFunction")]
		public List<ScriptFunction> ScriptFunctions = new List<ScriptFunction>();

		/// <summary>
		/// The first interaction for the command that needs no activator, or null.
		/// </summary>
		public Interaction GetInteractionByType(CommandType command)
		{
			return Interactions.Find(i => i.Command == command && string.IsNullOrEmpty(i.Activator));
		}

		/// <summary>
		/// Interactions for the command whose activator is the object in the given state.
		/// </summary>
		public List<Interaction> GetInteractionWithItem(CommandType command, ObjectState activatorState)
		{
			List<Interaction> interactions = new List<Interaction>();
			foreach (Interaction interaction in Interactions)
			{
				if (interaction.Command != command || string.IsNullOrEmpty(interaction.Activator))
					continue;

				if (IsStateOf(interaction.Activator, activatorState) &&
					(string.IsNullOrEmpty(interaction.ActivatorState) || interaction.ActivatorState == activatorState.ID))
				{
					interactions.Add(interaction);
				}
			}
			return interactions;
		}

		/// <summary>
		/// Interactions for the command whose activator type is the type of the given state.
		/// </summary>
		public List<Interaction> GetInteractionWithItemType(CommandType command, ObjectState activatorState)
		{
			List<Interaction> interactions = new List<Interaction>();
			if (activatorState != null && !string.IsNullOrEmpty(activatorState.Type))
			{
				foreach (Interaction interaction in Interactions)
				{
					if (interaction.Command == command && interaction.ActivatorType == activatorState.Type)
						interactions.Add(interaction);
				}
			}
			return interactions;
		}

		/// <summary>
		/// Interactions for the command that take any item as activator.
		/// </summary>
		public List<Interaction> GetInteractionWithAnyItem(CommandType command)
		{
			return Interactions.FindAll(i => i.Command == command && i.Activator == "anyitem");
		}

		/// <summary>
		/// An item the player carries can be used on something else, unless this state uses it
		/// by itself.
		/// </summary>
		public bool CanBeUseActivator(string id)
		{
			if (InventoryManager.Instance.GetInventoryItem(id) == null)
				return false;

			return !Interactions.Exists(i => i.Command == CommandType.Use && i.Activator == "self");
		}

		/// <summary>
		/// A script function local to this state, or null.
		/// </summary>
		public ScriptFunction GetScriptFunction(string id)
		{
			return ScriptFunctions.Find(f => f.ID == id);
		}

		/// <summary>
		/// Whether the state is one of the states of the item or scene with the given static id.
		/// </summary>
		private static bool IsStateOf(string staticID, ObjectState state)
		{
			Item item = ItemManager.Instance.GetItem(staticID);
			if (item != null)
				return item.States.Contains(state as ItemState);

			Scene scene = SceneManager.Instance.GetScene(staticID);
			if (scene != null)
				return scene.States.Contains(state as SceneState);

			return false;
		}
	}
}
