using System.Collections.Generic;
using System.Xml.Serialization;
using WELRENIX.Input;
using WELRENIX.Main;
using WELRENIX.Save;

namespace WELRENIX.GameData.Serializables
{
	/// <summary>
	/// A test on the game state, written in XML as &lt;Condition xsi:type="..."&gt;. The base
	/// always holds.
	/// </summary>
	[GameDataSerializable]
	public class ActionCondition
	{
		/// <summary>
		/// With no ID, the target is the primary object when set, else the secondary one, as for
		/// actions.
		/// </summary>
		public bool Primary = false;

		public virtual bool Evaluate(InteractionData interactionData)
		{
			return true;
		}

		public virtual List<string> SanityCheck()
		{
			return new List<string>();
		}

		protected string GetTargetID(InteractionData interactionData, string id)
		{
			string targetID = id;
			if (string.IsNullOrEmpty(targetID) && interactionData != null)
			{
				targetID = interactionData.PrimaryItem;
				if (!Primary && !string.IsNullOrEmpty(interactionData.SecondaryItem))
					targetID = interactionData.SecondaryItem;
			}
			return targetID;
		}
	}

	/// <summary>
	/// Holds when every one of its conditions holds, so an empty one always holds.
	/// </summary>
	public class ActionConditionAll : ActionCondition
	{
		[XmlElement("Condition")]
		public List<ActionCondition> Conditions = new List<ActionCondition>();

		public override bool Evaluate(InteractionData interactionData)
		{
			foreach (ActionCondition condition in Conditions)
			{
				if (!condition.Evaluate(interactionData))
					return false;
			}
			return true;
		}

		public override List<string> SanityCheck()
		{
			List<string> errors = new List<string>();
			foreach (ActionCondition condition in Conditions)
				errors.AddRange(condition.SanityCheck());
			return errors;
		}
	}

	/// <summary>
	/// Holds when the global state Name has the value Value.
	/// </summary>
	public class GlobalStateCondition : ActionCondition
	{
		public string Name = string.Empty;
		public string Value = string.Empty;

		public override bool Evaluate(InteractionData interactionData)
		{
			GlobalState state = SaveSystem.Instance.GetGlobalState(Name);
			return state != null && state.Value == Value;
		}

		public override List<string> SanityCheck()
		{
			List<string> errors = new List<string>();
			if (SaveSystem.Instance.GetGlobalState(Name) == null)
				errors.Add("GlobalStateCondition - GlobalState " + Name + " not found.");
			return errors;
		}
	}

	/// <summary>
	/// Holds when the item instance or scene ID is in the state State.
	/// </summary>
	public class ObjectStateCondition : ActionCondition
	{
		[XmlElement("ID")]
		public string ObjectID = string.Empty;
		public string State = string.Empty;

		public override bool Evaluate(InteractionData interactionData)
		{
			string targetID = GetTargetID(interactionData, ObjectID);

			ItemInstance item = ItemManager.Instance.GetInstanceData(targetID);
			if (item != null)
				return item.StateID == State;

			SceneData scene = SceneManager.Instance.GetSavedSceneData(targetID);
			return scene != null && scene.StateID == State;
		}

		public override List<string> SanityCheck()
		{
			List<string> errors = new List<string>();
			if (!string.IsNullOrEmpty(ObjectID) && ItemManager.Instance.GetInstanceData(ObjectID) == null && SceneManager.Instance.GetScene(ObjectID) == null)
				errors.Add("ObjectStateCondition - Item or Scene " + ObjectID + " not found.");
			return errors;
		}
	}

	/// <summary>
	/// Holds when the player carries the item instance ID.
	/// </summary>
	public class InventoryCondition : ActionCondition
	{
		[XmlElement("ID")]
		public string ItemID = string.Empty;

		public override bool Evaluate(InteractionData interactionData)
		{
			string targetID = GetTargetID(interactionData, ItemID);
			return InventoryManager.Instance.GetInventoryItem(targetID) != null;
		}

		public override List<string> SanityCheck()
		{
			List<string> errors = new List<string>();
			if (!string.IsNullOrEmpty(ItemID) && ItemManager.Instance.GetInstanceData(ItemID) == null)
				errors.Add("InventoryCondition - Item " + ItemID + " not found.");
			return errors;
		}
	}

	/// <summary>
	/// Holds when the use count of the item instance ID is Value.
	/// </summary>
	public class UseCountCondition : ActionCondition
	{
		[XmlElement("ID")]
		public string ItemID = string.Empty;
		public int Value = 0;

		public override bool Evaluate(InteractionData interactionData)
		{
			string targetID = GetTargetID(interactionData, ItemID);
			ItemInstance item = ItemManager.Instance.GetInstanceData(targetID);
			return item != null && item.UseCount == Value;
		}

		public override List<string> SanityCheck()
		{
			List<string> errors = new List<string>();
			if (!string.IsNullOrEmpty(ItemID) && ItemManager.Instance.GetInstanceData(ItemID) == null)
				errors.Add("UseCountCondition - Item " + ItemID + " not found.");
			return errors;
		}
	}
}
