/*
 * Command-handler state in which the player picks commands and items. On entry it subscribes to
 * command requests and clear-selection events, maps the right mouse button to clearing all
 * selections, enables the command GUI and enters a NothingSelected sub state. On exit it undoes
 * these, deselects every selected WelrenixItem and disables the commands. A command request either
 * moves to PrimaryAndCommandSelected while a second item is still needed, or is turned into a list
 * of actions. In that case the super state switches to ActionsInProgress and a QueueActionEvent
 * carrying the actions is posted.
 */
using WELRENIX.Input;
using WELRENIX.Input.Commands;
using WELRENIX.Main;
using WELRENIX.Utility;
using WELRENIX.GameData.Serializables;
using WELRENIX.GameData;
using System.Collections.Generic;
using WELRENIX.EventSystem;
using WELRENIX.Save;
using WELRENIX.GUI;
using UnityEngine;

namespace WELRENIX.Commander.States
{
	class AwaitingInput : CommandHandlerState
	{
		public AwaitingInput(CommandHandlerState superState) : base(superState)
		{
		}

	    protected override void DoEnter()
		{
			EventManager.Instance.Subscribe<RequestExecuteCommandEvent>(OnRequestExecuteCommand);
			EventManager.Instance.Subscribe<ClearAllSelectionsEvent>(OnClearAllSelections);
			KeyboardInputHandler keyHandler = InputManager.Instance.GetInputHandler<KeyboardInputHandler>();
			if (keyHandler != null)
			{
				keyHandler.RegisterKeyHandler(KeyCode.Mouse1, OnRightClick);
			}
			GuiManager.Instance.Post (GuiMessages.EnableCommands);
		
			// Assigned directly rather than through ChangeState, because Enter calls
			// SubState.Enter after DoEnter returns, so this sub state is still entered.
			SubState = new NothingSelected(this, true);
		}
        
        protected override void DoExit()
		{
			EventManager.Instance.Unsubscribe<RequestExecuteCommandEvent>(OnRequestExecuteCommand);
			EventManager.Instance.Unsubscribe<ClearAllSelectionsEvent>(OnClearAllSelections);
			KeyboardInputHandler keyHandler = InputManager.Instance.GetInputHandler<KeyboardInputHandler>();
			if (keyHandler != null)
			{
				keyHandler.UnregisterKeyHandler(OnRightClick);
			}

			foreach(WelrenixItem item in GameController.Instance.GetObjects<WelrenixItem>())
			{
				if (item.isSelected) item.isSelected = false;
			}

			GuiManager.Instance.Post (GuiMessages.DisableCommands);
		}
		
		void OnClearAllSelections(ClearAllSelectionsEvent e)
		{
			GuiManager.Instance.Post<bool> (GuiMessages.ClearCommandSelection, true);
			// Exits whatever sub state is active, then enters a fresh NothingSelected.
			ChangeState (new NothingSelected (this, true));
		}

		void OnRightClick(KeyCode keyPressed)
		{
			EventManager.Instance.Post (new ClearAllSelectionsEvent ());
		}

		void OnRequestExecuteCommand(RequestExecuteCommandEvent e)
		{
			// Make sure we have what we need.
			if (string.IsNullOrEmpty (e.PrimaryID) || e.Command == null)
			{
				Debugger.LogFormat (Debugger.Severity.Error, "Command or primary not specified in RequestExecuteCommandEvent");
				return;
			}

			// Create the InteractionData, which will be updated as needed.
			InteractionData interactionData = new InteractionData(e.PrimaryID, e.SecondaryID, e.Command.Command, e.Command.TurnCost);

			// Example: a command whose RequiresTwoItems is true, requested with only a primary ID,
			// waits in PrimaryAndCommandSelected for the second item. With both IDs, or with a
			// one-item command, it runs at once.
			if (string.IsNullOrEmpty (e.SecondaryID) && e.Command.RequiresTwoItems (interactionData))
				ChangeState (new PrimaryAndCommandSelected (this, e.Command, e.PrimaryID));
				
			else
				ExecuteCommand (e.Command, e.PrimaryID, e.SecondaryID);
		}
		
        protected void ExecuteCommand(GameCommand command, string primaryID = null, string secondaryID = null)
		{
            // Create the InteractionData, which will be updated as needed.
            InteractionData interactionData = new InteractionData(primaryID, secondaryID, command.Command, command.TurnCost);

            // Get the appropriate Interaction
            Interaction inter = command.GetInteraction(interactionData);
            // Get the default statement in case needed.
            string defaultStatement = command.GetDefaultMessage(interactionData);

		    List<Action> actions = new List<Action>();

			// Clear the command selection
			GuiManager.Instance.Post<bool> (GuiMessages.ClearCommandSelection, false);

            // Fill the actions and interactionData with the interaction information.
            if (inter != null)
            {
                interactionData.UpdateChecklists = inter.UpdateChecklists;
				// A null turn cost on the interaction falls back to the command's own cost.
				if (inter.TurnCost == null)
						interactionData.TurnCost = command.TurnCost;
				else
	                interactionData.TurnCost = inter.TurnCost;
            }
                

            // With no interaction, or with none of its actions valid for this data, the only
            // action is a message showing the command's default text.
            if (inter == null || inter.GetValidActions(interactionData).Count == 0)
            {
                ShowMessage messageAction = new ShowMessage();
                messageAction.Messages.Add(defaultStatement);
                actions.Add(messageAction);
            }
            else 
            { 
                actions.AddRange (inter.Actions);
            }
            	
            if (interactionData.SecondaryItem != null)
                Debugger.LogFormat(Debugger.Severity.Normal, "Command: {0}, Primary: {1}, Secondary: {2}", interactionData.Command, interactionData.PrimaryItem, interactionData.SecondaryItem);
            else
                Debugger.LogFormat(Debugger.Severity.Normal, "Command: {0}, Primary: {1}", interactionData.Command, interactionData.PrimaryItem);
				
			// now we have the list of actions ready, we need to queue them up.
			SuperState.ChangeState(new ActionsInProgress(SuperState));
			EventManager.Instance.Post(new QueueActionEvent(actions, interactionData));
		}
	}
}
