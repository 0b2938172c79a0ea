/*
 * Carries a request to run actions. QueueActionEvent wraps a PendingActions, which pairs an action
 * list with the InteractionData every action in it receives. InteractionData records the primary
 * and secondary object IDs and their current states, looked up from the item manager first and the
 * scene manager second. It also holds the command, an optional turn-cost override and a flipped
 * flag, and a Command of None marks a batch that was not started by the player.
 */
using WELRENIX.EventSystem;
using WELRENIX.GameData.Serializables;
using WELRENIX.Main;
using System.Collections.Generic;
using UnityEngine;

namespace WELRENIX.Input
{
    public class QueueActionEvent : EventBase
    {
        // Identifies an action that the player wants to execute, along with the details for that action
        public PendingActions PendingActions { get; protected set; }

        public QueueActionEvent(PendingActions pendingActions)
        {
            PendingActions = pendingActions;
        }

        /// <summary>
        /// Builds the InteractionData from the IDs and the command, with no turn-cost override.
        /// </summary>
        public QueueActionEvent(List<Action> actions, string primaryID = null, string secondaryID = null, CommandType command = CommandType.None) : 
            this (new PendingActions(actions, new InteractionData(primaryID, secondaryID, command))) { }

        public QueueActionEvent(List<Action> actions, InteractionData interactionData) :
            this(new PendingActions(actions, interactionData)) { }
    }

    public class InteractionData
    {
        // Identifies the items and action to take
        public string PrimaryItem { get; private set; }
        public string SecondaryItem { get; private set; }
        public CommandType Command { get; private set; }
        public int ? TurnCost { get; set; } // Allows overriding the TurnCost specified by the command
        public ObjectState PrimaryCurrentState { get; private set; }
        public ObjectState SecondaryCurrentState { get; private set; }
        public bool Flipped { get; private set; }
        public bool UpdateChecklists { get; set; } // If the actions defined are meant to alter the state of the player's checklists

        /// <summary>
        /// States are resolved during construction; a null ID leaves its state null without any
        /// lookup.
        /// </summary>
        public InteractionData(string primary = null, string secondary = null, CommandType command = CommandType.None, int ? turnCost = null)
        {
            SetPrimaryObject(primary);
            SetSecondaryObject(secondary);
            Command = command;
            TurnCost = turnCost;
            Flipped = false;
            UpdateChecklists = true;
        }

        /// <summary>
        /// Setting an object looks its state up again, so the state is the one current at the time
        /// of the call.
        /// </summary>
        public void SetPrimaryObject(string primary)
        {
            PrimaryItem = primary;
            if (PrimaryItem != null)
                PrimaryCurrentState = GetObjectState(PrimaryItem);
            else
                PrimaryCurrentState = null;
        }

        public void SetSecondaryObject(string secondary)
        {
            SecondaryItem = secondary;
            if(SecondaryItem != null)
                SecondaryCurrentState = GetObjectState(SecondaryItem);
            else
                SecondaryCurrentState = null;
        }

        /// <summary>
        /// Swaps IDs and states together, so each state stays with its ID. Calling it twice
        /// restores the original order and Flipped.
        /// </summary>
        public void FlipItems()
        {
            string buffer = PrimaryItem;
            PrimaryItem = SecondaryItem;
            SecondaryItem = buffer;

            ObjectState objectBuffer = PrimaryCurrentState;
            PrimaryCurrentState = SecondaryCurrentState;
            SecondaryCurrentState = objectBuffer;

            Flipped = !Flipped;
        }

        /// <summary>
        /// When an ID exists both as an item and as a scene, the item's state is used.
        /// </summary>
        private ObjectState GetObjectState(string objectID)
        {
            // Item
            ObjectState retVal = ItemManager.Instance.GetItemCurrentState(objectID);

            // If that wasn't found, search for a scene
            if (retVal == null)
                retVal = SceneManager.Instance.GetSceneCurrentState(objectID);

            // Something went wrong
            if (retVal == null)
                Debugger.LogFormat(Debugger.Severity.Warning, "Unable to retrieve current state of primary object - {0}.", objectID);

            return retVal;
        }
    }

    public class PendingActions
    {
        public InteractionData Data;
        /// <summary>
        /// The command handler may replace this list with one that starts with a before-interaction
        /// action.
        /// </summary>
        public List<Action> Actions = null;

        public PendingActions(List<Action> actions, InteractionData data)
        {
            Actions = actions;
            Data = data;
        }
    }
}
