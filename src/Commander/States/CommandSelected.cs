using System;
using WELRENIX.Input;
using WELRENIX.Input.Commands;
using WELRENIX.EventSystem;
using WELRENIX.GUI;
using WELRENIX.GameData.Serializables;
using WELRENIX.Main;
using WELRENIX.Utility;

namespace WELRENIX.Commander.States
{
    /// <summary>
    /// State holding a chosen command while it waits for a target. Each item or background click
    /// here either runs the command or, for a two-item command, moves on to pick the primary.
    /// </summary>
    class CommandSelected : CommandHandlerState
    {
        #region Properties (1) 

        /// <summary>
        /// Must be non-null from construction on, because the handlers read SelectedCommand.Command
        /// without a check.
        /// </summary>
        private GameCommand SelectedCommand = null;        
        private bool m_ignoreDoubleClick = false;

        #endregion Properties 

        #region Constructors (1) 

        public CommandSelected(CommandHandlerState superState,
            GameCommand command, bool ignoreDoubleClick = false)
            : base(superState)
        {
            SelectedCommand = command;
            m_ignoreDoubleClick = ignoreDoubleClick;
        }

        #endregion Constructors 

        #region Methods (6) 

        // Protected Methods (5) 

        protected override void DoEnter()
        {
            // Each Subscribe is paired with an Unsubscribe of the same method group in DoExit.
            // Without that pair, the handler keeps firing after the state is left.
            EventManager.Instance.Subscribe<CommandSelectedEvent>(OnCommandSelected);
            EventManager.Instance.Subscribe<ItemSelectedEvent>(OnItemSelected);
            EventManager.Instance.Subscribe<ItemDoubleClickedEvent>(OnItemDoubleClicked);
            EventManager.Instance.Subscribe<BackgroundClickedEvent>(OnBackgroundClicked);

            // Hide any visible commands
            GuiManager.Instance.Post(GuiMessages.HidePopupCommands);
        }

        protected override void DoExit()
        {
            EventManager.Instance.Unsubscribe<CommandSelectedEvent>(OnCommandSelected);
            EventManager.Instance.Unsubscribe<ItemSelectedEvent>(OnItemSelected);
            EventManager.Instance.Unsubscribe<ItemDoubleClickedEvent>(OnItemDoubleClicked);
            EventManager.Instance.Unsubscribe<BackgroundClickedEvent>(OnBackgroundClicked);
        }

        private void OnCommandSelected(CommandSelectedEvent e)
        {
            // Deselecting the current command leaves this state. Deselecting some other command is
            // ignored, and selecting another one swaps it in place.
            if (e.Command == SelectedCommand.Command)
            {
                // Let this state go back to Nothing Selected if this command is deselected
                if (!e.SelectionState)
                {
                    SuperState.ChangeState(new NothingSelected(SuperState));
                }
            }
            else
            {
                // Update the selected command if the new one can be created
                if (e.SelectionState)
                {
                    GameCommand c = GameCommand.FromCommandTypeFactory(e.Command);
                    if (c != null) SelectedCommand = c;
                }
            }
        }

        private void OnItemSelected(ItemSelectedEvent e)
        {
            SelectItem(e.UniqueID, e.Item);
        }

        private void SelectItem(string uniqueID, WelrenixItem item)
        {
            // Reset the ignore double click - this will always cause an execution
            m_ignoreDoubleClick = false;

            ItemState state = ItemManager.Instance.GetItemCurrentState(uniqueID);
            if (state == null)
            {
                Debugger.LogFormat(Debugger.Severity.Warning, "No current state found for item {0}", uniqueID);
                return;
            }

            // Check if the commnand selected requires one or two items
            var interactionData = new InteractionData(uniqueID, null, SelectedCommand.Command);
            // For a two-item command, an item that is not selectable is ignored and the state
            // stays as it is.
            if (SelectedCommand.RequiresTwoItems(interactionData))
            {
               /* We have two item command so we need to select only the primary item
                * Couple checks that we can select this item */
                if (state.Selectable)
                {
                    if (item != null) item.isSelected = true;
                   SuperState.ChangeState(new PrimaryAndCommandSelected(SuperState, SelectedCommand, uniqueID));
                }
            }
            else
            {
                /* We have the item and the command we can create an event and go back to nothing selected */
                ExecuteCommand(uniqueID, null);
            }
        }

        private void OnItemDoubleClicked(ItemDoubleClickedEvent e)
        {
            // With the flag set, a double-click acts as a plain selection. Otherwise the item is
            // the only target, even for a two-item command.
            if (m_ignoreDoubleClick)
            {
                // Select the item and reset the ignore double click flag
                SelectItem(e.Item.UniqueID, e.Item);
            }
            else
                ExecuteCommand(e.Item.UniqueID, null);
        }

        private void OnBackgroundClicked(BackgroundClickedEvent e)
        {
            // User clicked outside of an item, use the scene actions
            GameData.Serializables.Scene scene = SceneManager.Instance.CurrentScene;
            if (scene != null)
            {
                // Single and double background clicks both execute, with the scene ID as the
                // primary. Without a current scene the click is dropped.
                ExecuteCommand(scene.ID, null);
            }
        }


        /// <summary>
        /// PostImmediately dispatches synchronously, so every handler of the request runs before
        /// this returns.
        /// </summary>
        private void ExecuteCommand(string primaryID, string secondaryID)
        {
            /* Create a requestexecutecommand and post it to the Interaction Handler */
            EventManager.Instance.PostImmediately(new RequestExecuteCommandEvent(SelectedCommand, primaryID, secondaryID));
        }

        #endregion Methods 
    }
}
