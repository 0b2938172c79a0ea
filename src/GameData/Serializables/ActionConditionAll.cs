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
		public virtual bool Evaluate(InteractionData interactionData)
		{
			return true;
		}

		public virtual List<string> SanityCheck()
		{
			return new List<string>();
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
			ItemInstance item = ItemManager.Instance.GetInstanceData(ObjectID);
			if (item != null)
				return item.StateID == State;

			SceneData scene = SceneManager.Instance.GetSavedSceneData(ObjectID);
			return scene != null && scene.StateID == State;
		}

		public override List<string> SanityCheck()
		{
			List<string> errors = new List<string>();
			if (ItemManager.Instance.GetInstanceData(ObjectID) == null && SceneManager.Instance.GetScene(ObjectID) == null)
				errors.Add("ObjectStateCondition - Item or Scene " + ObjectID + " not found.");
			return errors;
		}
	}
}
