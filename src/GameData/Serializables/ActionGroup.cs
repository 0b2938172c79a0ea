/*
 * Action holding child actions, serialized as repeated Action elements with no wrapper, and
 * forwarding each operation to them.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using WELRENIX.Input;

namespace WELRENIX.GameData.Serializables
{
	public class ActionGroup : Action
	{
		[XmlElement("Action")]
		public List<Action> Actions = new List<Action>();

		public ActionGroup()
		{
		}

		public ActionGroup(List<Action> actions)
		{
			Actions = actions;
		}


		public override void Execute(InteractionData interactionData)
		{

			foreach (Action action in Actions)
			{
				try
				{
					action.Execute (interactionData);
				}
				catch (Exception ex)
				{
					// A failing child is logged and skipped so the rest still run. The log shows
					// only the last segment of the type name, for example AddItem for
					// WELRENIX.GameData.Serializables.AddItem.
					string[] classPathComponents = action.GetType().ToString().Split(new char[]{'.'});
					Debugger.LogFormat (Debugger.Severity.Error, "Action {0} failed with exception: {1}", classPathComponents[classPathComponents.Length-1], ex.Message);
				}
			}
		}

		/// <summary>
		/// Executes nothing: it returns a new list of the children, so the caller runs them itself.
		/// </summary>
		public override List<Action> ExecuteOrReturnSubActions(InteractionData interactionData)
		{
			List<Action> actions = new List<Action> ();
			actions.AddRange (Actions);
			return actions;
		}

		public override List<Action> ValidActions(InteractionData interactionData)
		{
			List<Action> validActions = new List<Action> ();
			foreach (Action action in Actions)
			{
				// Recurses, so nested groups are flattened into one list.
				validActions.AddRange (action.ValidActions (interactionData));
			}
			return validActions;
		}

		public override List<string> SanityCheck()
		{
			List<string> errors = new List<string> ();
			foreach (var sub in Actions)
				errors.AddRange (sub.SanityCheck ());
			return errors;
		}
	}
}
