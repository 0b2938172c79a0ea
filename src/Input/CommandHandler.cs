/*
 * Runs queued action lists one after another inside a Unity coroutine. Other code posts a
 * QueueActionEvent; OnQueueAction puts the current scene's before-interaction action in front of
 * player-command batches, appends the batch to QueuedActions and starts ExecuteQueuedActions if
 * nothing is running. The coroutine drains batches in order, applies turn costs and checklist
 * updates for player commands, expands each action's sub-actions depth-first, and pauses for timed
 * delays or for callbacks signalled through WaitingForCallback. The event handlers and the
 * coroutine share ActionsInProgress, ActionsCanceled and WaitingForCallback, and a game unload
 * stops the coroutine and resets all three.
 */
using WELRENIX.Commander.States;
using System;
using System.Collections;
using System.Collections.Generic;
using WELRENIX.Input.Commands;
using WELRENIX.GameData;
using WELRENIX.GameData.Serializables;
using WELRENIX.Utility;
using WELRENIX.Main;
using WELRENIX.GUI;
using WELRENIX.GUI.Windows.Events;
using WELRENIX.EventSystem;
using WELRENIX.Save;
using UnityEngine;
using Action = WELRENIX.GameData.Serializables.Action;

namespace WELRENIX.Input
{
    public class CommandHandler : WelrenixBase, ICommandHandler
    {
        // Handles the execution of actions in response to the player input
        CommandHandlerStateMachine StateMachine = new CommandHandlerStateMachine();
        /// <summary>
        /// Keyed by CommandType and read for the default turn cost of player commands. Every player
        /// command queued without a TurnCost override must have an entry here.
        /// </summary>
        Dictionary<CommandType, GameCommand> Commands = new Dictionary<CommandType, GameCommand>();
        /// <summary>
        /// First-in first-out list of batches; batches appended while the coroutine runs are picked
        /// up by its outer loop.
        /// </summary>
        List<PendingActions> QueuedActions = new List<PendingActions>();
        /// <summary>
        /// Set by a delay request or a click-to-continue action and cleared by ActionCompletedEvent
        /// or the timer; the coroutine waits while it is true.
        /// </summary>
        bool WaitingForCallback = false;
        /// <summary>
        /// Set by EventCancelActions. The coroutine checks it after each action, drops the rest of
        /// the current batch only, and then clears it.
        /// </summary>
        bool ActionsCanceled = false;
        /// <summary>
        /// True from the first queued batch until the coroutine empties the queue; while it is
        /// true, OnQueueAction only appends and starts no second coroutine.
        /// </summary>
        public bool ActionsInProgress { get; private set; }

        #region Initialization

        protected override void DoAwake()
        {
            ActionsInProgress = false;
            EventManager.Instance.Subscribe<EventNewGameStarted>(OnNewGameStarted);
            EventManager.Instance.Subscribe<GameLoaded>(OnGameLoaded);
            EventManager.Instance.Subscribe<GameUnloading>(OnGameUnloading);
            EventManager.Instance.Subscribe<InterfaceLoadedEvent>(OnInterfaceLoaded);
            EventManager.Instance.Subscribe<InventoryOpenedEvent>(OnInventoryOpened);
            EventManager.Instance.Subscribe<InventoryScrollableEvent>(OnInventoryScrollable);
            EventManager.Instance.Subscribe<MapOpenedEvent>(OnMapOpened);
            EventManager.Instance.Subscribe<QueueActionEvent>(OnQueueAction);
            EventManager.Instance.Subscribe<ActionCompletedEvent>(OnActionCompleted);
            EventManager.Instance.Subscribe<ActionDelayRequest>(OnActionDelayRequest);
            EventManager.Instance.Subscribe<EventCancelActions>(OnEventCancelActions);

            // Examine, Use, Take and Hit have their own subclasses; the rest share the base
            // GameCommand class.
            AddGameCommand(new GameCommandExamine());
            AddGameCommand(new GameCommandUse());
            AddGameCommand(new GameCommandTake());
            AddGameCommand(new GameCommandHit());
            AddGameCommand(new GameCommand(CommandType.Speak, DefaultStringGenerator.SPEAK_CANT, 1));
            AddGameCommand(new GameCommand(CommandType.Open, DefaultStringGenerator.OPEN_CANT, 1));
            AddGameCommand(new GameCommand(CommandType.Close, DefaultStringGenerator.CLOSE_CANT, 1));
            AddGameCommand(new GameCommand(CommandType.Go, DefaultStringGenerator.GO_CANT, 1));
            AddGameCommand(new GameCommand(CommandType.Eat, DefaultStringGenerator.EAT_CANT, 1));

            // The machine starts in AwaitingInput; OnQueueAction switches it to ActionsInProgress.
            StateMachine.ChangeState(new Commander.States.AwaitingInput(StateMachine));
        }

        /// <summary>
        /// Must stay in step with DoAwake: each handler subscribed there is removed here.
        /// </summary>
        protected override void DoDestroy()
        {
            EventManager.Instance.Unsubscribe<EventNewGameStarted>(OnNewGameStarted);
            EventManager.Instance.Unsubscribe<GameLoaded>(OnGameLoaded);
            EventManager.Instance.Unsubscribe<GameUnloading>(OnGameUnloading);
            EventManager.Instance.Unsubscribe<InterfaceLoadedEvent>(OnInterfaceLoaded);
            EventManager.Instance.Unsubscribe<InventoryOpenedEvent>(OnInventoryOpened);
            EventManager.Instance.Unsubscribe<InventoryScrollableEvent>(OnInventoryScrollable);
            EventManager.Instance.Unsubscribe<MapOpenedEvent>(OnMapOpened);
            EventManager.Instance.Unsubscribe<QueueActionEvent>(OnQueueAction);
            EventManager.Instance.Unsubscribe<ActionCompletedEvent>(OnActionCompleted);
            EventManager.Instance.Unsubscribe<ActionDelayRequest>(OnActionDelayRequest);
            EventManager.Instance.Unsubscribe<EventCancelActions>(OnEventCancelActions);
        }

        /// <summary>
        /// Dictionary.Add throws ArgumentException if a command of the same type is already
        /// registered.
        /// </summary>
        protected void AddGameCommand(GameCommand command)
        {
            Commands.Add(command.Command, command);
        }

        #endregion

        #region Event Responses
        
        protected virtual void OnNewGameStarted(EventNewGameStarted e)
        {
            CallEngineScriptFunction("WELRENIX_NewGameStarted");
        }

        protected virtual void OnGameLoaded(GameLoaded e)
        {
            CallEngineScriptFunction("WELRENIX_GameLoaded");
        }

        /// <summary>
        /// StopAllCoroutines halts ExecuteQueuedActions and any WaitForTime timer mid-batch, so the
        /// flags are reset by hand. Left at true, ActionsInProgress would stop every later batch
        /// from starting a coroutine.
        /// </summary>
        protected virtual void OnGameUnloading(GameUnloading e)
        {
            StopAllCoroutines();
            QueuedActions.Clear();
            ActionsInProgress = false;
            ActionsCanceled = false;
            WaitingForCallback = false;
        }

        protected virtual void OnInterfaceLoaded(InterfaceLoadedEvent e)
        {
            CallEngineScriptFunction("WELRENIX_InterfaceLoaded");
        }

        protected virtual void OnInventoryOpened(InventoryOpenedEvent e)
        {
            // The inventory and map hooks run their script function at once instead of queuing it.
            CallEngineScriptFunction("WELRENIX_InventoryOpened", true);
        }

        protected virtual void OnInventoryScrollable(InventoryScrollableEvent e)
        {
            CallEngineScriptFunction("WELRENIX_InventoryScrollable", true);
        }

        protected virtual void OnMapOpened(MapOpenedEvent e)
        {
            CallEngineScriptFunction("WELRENIX_MapOpened", true);
        }

        /// <summary>
        /// Does nothing if the function is missing or reports no valid actions for empty
        /// interaction data. Otherwise it runs the function at once or queues a CallScriptFunction
        /// action. That action has Command None, so it skips the before-interaction, turn and
        /// checklist handling.
        /// </summary>
        private void CallEngineScriptFunction(string id, bool immediate = false)
        {
            ScriptFunction function = ScriptFunctionManager.Instance.GetFunction(id);
            if (function != null)
            {
                InteractionData emptyData = new InteractionData();
                if (function.ValidActions(emptyData).Count > 0)
                {
                    if (immediate)
                    {
                        function.Execute(emptyData);
                    }
                    else
                    {
                        EventManager.Instance.Post(new QueueActionEvent(new List<Action> { new CallScriptFunction(id) }));
                    }
                }
            }
        }

        protected virtual void OnActionCompleted(ActionCompletedEvent e)
        {
            DelayingActionCompleted();
        }

        /// <summary>
        /// Holds the queue on the current action until ActionCompletedEvent arrives or, when
        /// DelayUntil is positive, until that many seconds pass. With zero or less, only the
        /// completion event releases it.
        /// </summary>
        protected virtual void OnActionDelayRequest(ActionDelayRequest e)
        {
            WaitingForCallback = true;
            EventManager.Instance.PostImmediately(new ActionQueueDelayedEvent(e.HideCursor));

            if (e.DelayUntil > 0)
            {
                StartCoroutine(WaitForTime(e.DelayUntil));
            }
        }

        /// <summary>
        /// Takes effect only when the coroutine next checks the flag, after the current action and
        /// its waits.
        /// </summary>
        protected virtual void OnEventCancelActions(EventCancelActions e)
        {
            ActionsCanceled = true;
        }

        private IEnumerator WaitForTime(float timeToWait)
        {
            yield return new WaitForSeconds(timeToWait);
            DelayingActionCompleted();
        }

        /// <summary>
        /// Both the completion event and the timer end here, so whichever comes first releases the
        /// coroutine.
        /// </summary>
        private void DelayingActionCompleted()
        {
            WaitingForCallback = false;
        }

        /// <summary>
        /// Any exception is caught and only its message is logged.
        /// </summary>
        private void OnQueueAction(QueueActionEvent e)
        {
            try
            {
                // Before Interaction
                if (e.PendingActions.Data.Command != CommandType.None)
                {
                    // For player commands (Command not None), the scene state's BeforeInteraction
                    // action runs first, because the batch's action list is replaced by a new list
                    // that starts with it.
                    SceneState sceneCurrentState = SceneManager.Instance.GetSceneCurrentState(SceneManager.Instance.CurrentScene.ID);
                    if (sceneCurrentState != null)
                    {
                        List<Action> beforeInteraction = new List<Action>();
                        beforeInteraction.Add(sceneCurrentState.BeforeInteraction);
                        beforeInteraction.AddRange(e.PendingActions.Actions);
                        e.PendingActions.Actions = beforeInteraction;
                    }

                    // Clears the GUI command selection once a player command is queued.
                    GuiManager.Instance.Post(GuiMessages.ClearCommandSelection, false);
                }

                // Add action to the queue
                QueuedActions.Add(e.PendingActions);

                // If there is nothing in progress
                if (!ActionsInProgress)
                {
                    // Set before the coroutine starts, so an event posted during its first
                    // synchronous steps only appends to the queue.
                    ActionsInProgress = true;

                    // Change state and begin executing/delaying queued actions
                    StateMachine.ChangeState(new Commander.States.ActionsInProgress(StateMachine));
                    StartCoroutine(ExecuteQueuedActions());
                }
            }
            catch (Exception ex)
            {
                Debugger.LogFormat(Debugger.Severity.Error, "OnQueueAction: {0}", ex.Message);
            }
        }

        /// <summary>
        /// The outer loop takes batches in order, and the inner loop works through a list
        /// depth-first. Checklist actions go ahead of the batch's own actions.
        /// </summary>
        private IEnumerator ExecuteQueuedActions()
        {
            List<Action> actions = new List<Action>();
            Action currentAction = null;
            PendingActions pendingActions = null;

            while (QueuedActions.Count > 0)
            {
                // Get the current action
                pendingActions = QueuedActions[0];
                QueuedActions.RemoveAt(0);
                // Every action of the batch receives this same object, including sub-actions and
                // checklist actions.
                InteractionData interactionData = pendingActions.Data;

                // First time adding new pending actions; do initial setup
                if (interactionData.Command != CommandType.None)
                {
                    // Notify that the player initiated this action
                    GuiManager.Instance.Post(GuiMessages.NotifyPlayerInitiatedAction);

                    // Update any relevant checklists for this player action.  There may be a previous context for this command that needs to be updated first
                    if(interactionData.UpdateChecklists)
                        actions.AddRange(StatManager.Instance.UpdateAutomaticChecklists(interactionData.Command, interactionData));

                    // Increment turn counter
                    if (interactionData.TurnCost.HasValue)
                        SaveSystem.Instance.UpdateTurnCount(interactionData.TurnCost.Value);
                    else
                        SaveSystem.Instance.UpdateTurnCount(Commands[interactionData.Command].TurnCost);
                }

                // Add new actions for processing
                actions.AddRange(pendingActions.Actions);

                // Example: with a working list of [A, B], if A returns sub-actions [A1, A2], the
                // list becomes [A1, A2, B], so sub-actions run before A's later siblings.
                while (actions.Count > 0)
                {
                    currentAction = actions[0];
                    actions.RemoveAt(0);
                    List<Action> subActions;
                    try
                    {
                        // If this throws, the sub-actions are lost but the rest of the list is
                        // kept, and the delay, click and cancel checks below still run for the
                        // failed action.
                        subActions = currentAction.ExecuteOrReturnSubActions(interactionData);
                        subActions.AddRange(actions);
                        actions = subActions;
                    }
                    catch (Exception ex)
                    {
                        // Logs only the last segment of the type's full name; for example, a type
                        // X.Y.Z is logged as Z.
                        string[] parts = currentAction.GetType().ToString().Split('.');
                        Debugger.LogFormat(Debugger.Severity.Error, "Action {0} failed with exception: {1}", parts[parts.Length - 1], ex.Message);
                    }

                    // Check for delay
                    if (currentAction.Delay > 0)
                    {
                        // A positive Delay pauses for that many seconds after the action has run,
                        // and the queue is announced as delayed.
                        EventManager.Instance.PostImmediately(new ActionQueueDelayedEvent(true));
                        yield return new WaitForSeconds(currentAction.Delay);
                    }

                    if (currentAction.RequireClickToContinue)
                    {
                        WaitingForCallback = true;
                        EventManager.Instance.PostImmediately(new ActionQueueDelayedEvent(true));
                        GuiManager.Instance.Post(GuiMessages.RequireClickToContinue);
                    }

                    // Checks once per frame until a completion event or the timer clears the flag.
                    while (WaitingForCallback)
                    {
                        yield return null;
                    }

                    // Cancelling drops what remains of the current batch, sub-actions included,
                    // but batches still waiting in QueuedActions go on to run.
                    if (ActionsCanceled)
                    {
                        actions.Clear();
                        ActionsCanceled = false;
                    }
                }

                // Check counters
                TurnManager.Instance.UpdateCounters();
            }
            // Reached only once QueuedActions is empty, so a batch queued during the last one has
            // already run.
            ActionsInProgress = false;
            ActionsCanceled = false;
            EventManager.Instance.PostImmediately(new ActionQueueCompletedEvent());
        }

        #endregion
    }
}
