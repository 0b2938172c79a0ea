using System.Xml.Serialization;
using System.Collections.Generic;
using WELRENIX.Input;
using WELRENIX.Main;


namespace WELRENIX.GameData.Serializables
{
	// Need to request execution from given ObjectState
	public class CallScriptFunction : Action
	{
		[XmlElement("ID")]
		public string FunctionID = "";

		public CallScriptFunction()
		{
		}

		public CallScriptFunction(string id)
		{
			FunctionID = id;
		}

		/// <summary>
		/// Looks up the function at call time, so its actions come from the current object state.
		/// </summary>
		public override void Execute(InteractionData interactionData)
		{
			ScriptFunction scriptFunction = GetScriptFunction(interactionData);
			
			//Make sure the scriptFunction is valid first (to catch catastrophic errors)
			if (scriptFunction == null)
			{
				Debugger.LogFormat (Debugger.Severity.Error, "Failed to call ScriptFunction with id {0}. Make sure it is a defined ScriptFunction.", FunctionID);
			}
			else
				scriptFunction.Execute (interactionData);
		}

		/// <summary>
		/// Returns the function's actions unexecuted so the caller can schedule them, including any
		/// delays.
		/// </summary>
		public override List<Action> ExecuteOrReturnSubActions(InteractionData interactionData)
		{
			List<Action> actions = new List<Action> ();
			ScriptFunction scriptFunction = GetScriptFunction(interactionData);
			//Make sure the scriptFunction is valid first (to catch catastrophic errors)
			if (scriptFunction == null)
			{
				Debugger.LogFormat (Debugger.Severity.Error, "Failed to call ScriptFunction with id {0}. Make sure it is a defined ScriptFunction.", FunctionID);
			}
			else
				actions.AddRange (scriptFunction.Actions);
			return actions;
		}

		/// <summary>
		/// Expands to the function's own valid actions; a missing function logs an error and
		/// returns an empty list.
		/// </summary>
		public override List<Action> ValidActions(InteractionData interactionData)
		{
			ScriptFunction scriptFunction = GetScriptFunction(interactionData);
			List<Action> valid = new List<Action>();
			//Make sure the scriptFunction is valid first (to catch catastrophic errors)
			if (scriptFunction != null)
			{
				valid.AddRange (scriptFunction.ValidActions (interactionData));
			}
			else
				Debugger.LogFormat (Debugger.Severity.Error, "Failed to call ScriptFunction with id {0}. Make sure it is a defined ScriptFunction.", FunctionID);

			return valid;
		}

		/// <summary>
		/// Checks the objectstate and item instance for scripFunctions and then falls back on static item and scenes.
		/// </summary>
		/// <returns>The script function.</returns>
		private ScriptFunction GetScriptFunction(InteractionData interactionData)
		{
			ScriptFunction scriptFunction = null;

			ObjectState objectState = null;
			// Same choice as GetTargetID: the secondary object is used only when this action is
			// not Primary and a secondary item exists.
			if (Primary || string.IsNullOrEmpty(interactionData.SecondaryItem))
				objectState = interactionData.PrimaryCurrentState;
			else
				objectState = interactionData.SecondaryCurrentState;
				
			//First check item instances,
			if (objectState != null)
				scriptFunction = objectState.GetScriptFunction (FunctionID);

			//Then check static items, etc.
			if (objectState == null || scriptFunction == null)
				scriptFunction = ScriptFunctionManager.Instance.GetFunction (FunctionID);

			return scriptFunction;
		}
		
	}
}
