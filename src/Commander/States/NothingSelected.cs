using System;
using WELRENIX.Input;
using WELRENIX.Input.Commands;
using WELRENIX.Main;
using WELRENIX.EventSystem;
using WELRENIX.GameData.Serializables;
using WELRENIX.GUI;

namespace WELRENIX.Commander.States
{
    /// <summary>
    /// Idle state, where a command selection, item click, double-click or background click decides
    /// the next state.
    /// </summary>
    class NothingSelected : CommandHandlerState
    {
        #region Properties (1) 

        /// <summary>
        /// While set, a double-click on an item acts as a plain selection and one background
        /// double-click is swallowed. Any selection clears it.
        /// </summary>
        private bool m_ignoreDoubleClick = false;

        #endregion Properties 

        #region Constructors (1) 

        public NothingSelected(CommandHandlerState superState, bool ignoreDoubleClick = false) : base(superState)
        {
            m_ignoreDoubleClick = ignoreDoubleClick;
        }

        #endregion Constructors 

        #region Methods (6) 

        // Protected Methods (5) 

        protected override void DoEnter()
        {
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
            if (e.SelectionState)
            {
                GameCommand c = GameCommand.FromCommandTypeFactory(e.Command);
                // The flag carries over into CommandSelected. A command the factory cannot build
                // leaves this state unchanged.
                if (c != null) SuperState.ChangeState(new CommandSelected(SuperState, c, m_ignoreDoubleClick));
            }
        }

        private void OnItemSelected(ItemSelectedEvent e)
        {
            SelectItem(e.UniqueID, e.Item);
        }

        private void SelectItem(string uniqueID, WelrenixItem item)
        {
            // Reset the ignore double click -- this will always cause execution
            m_ignoreDoubleClick = false;

            // Get selected items current state
            ItemState state = ItemManager.Instance.GetItemCurrentState(uniqueID);
            if (state == null)
            {
                Debugger.LogFormat(Debugger.Severity.Warning, "No current state found for item {0}", uniqueID);
                return;
            }

            // Select the item but only if it is selectable
            if (state.Selectable)
            {
                // An item that is not selectable does not change the state, but it still gets its
                // command popup below.
                SuperState.ChangeState(new PrimarySelected(SuperState, uniqueID));
            }

            // Show the list of options for the selected item
            GuiManager.Instance.Post<string>(GuiMessages.ShowPopupCommands, uniqueID);
        }

        private void OnItemDoubleClicked(ItemDoubleClickedEvent e)
        {
            if (m_ignoreDoubleClick)
            {
                // Select the item and reset the ignore double click flag
                SelectItem(e.Item.UniqueID, e.Item);
            }
            else
            {
                // Enum.Parse throws for a null or unknown name, and it also accepts numeric
                // strings. The exception leaves this handler and is logged by EventManager's
                // dispatch.
                CommandType commandType = (CommandType)Enum.Parse(typeof(CommandType), e.Item.CurrentState.DoubleClickCommand);
                // None marks an item with no double-click action.
                if (commandType != CommandType.None)
                {
                    ExecuteCommand(commandType, e.Item.UniqueID);
                }
            }
        }

        private void OnBackgroundClicked(BackgroundClickedEvent e)
        {
            if (m_ignoreDoubleClick)
            {
                // This is the case where the item selected was executed after specifying the TakeItem command
                // Set ignore double click to false and return to prevent exiting the scene
                m_ignoreDoubleClick = false;
                // A single click clears the flag and falls through to the popup; only a
                // double-click is swallowed.
                if (e.DoubleClicked) return;
            }

            // User clicked outside of an item, use the scene actions
            GameData.Serializables.Scene scene = SceneManager.Instance.CurrentScene;
            if (scene != null)
            {
                // A double-click runs the scene state's double-click command, while a single click
                // lists the scene commands instead.
                if (e.DoubleClicked)
                {
                    ObjectState state = SceneManager.Instance.GetSceneCurrentState(scene.ID);
                    if (state != null)
                    {
                        CommandType commandType = (CommandType)Enum.Parse(typeof(CommandType), state.DoubleClickCommand);
                        if (commandType != CommandType.None)
                        {
                            ExecuteCommand(commandType, scene.ID);
                        }
                    }
                }
                else
                {
                    // Show the list of options for the selected item
                     GuiManager.Instance.Post<string>(GuiMessages.ShowPopupCommands, scene.ID);
                }
            }
        }

        private void ExecuteCommand(CommandType commandType, string primaryID)
        {
            GameCommand command = GameCommand.FromCommandTypeFactory(commandType);
            if (command != null)
            {
                // Check if the commnand selected requires one or two items
                var interactionData = new InteractionData(primaryID, null, commandType);
                // A two-item command waits in PrimaryAndCommandSelected for its secondary.
                // Otherwise it is sent with the primary alone.
                if (command.RequiresTwoItems(interactionData))
                    SuperState.ChangeState(new PrimaryAndCommandSelected(SuperState, command, primaryID));
                else
                    /* Create a requestexecutecommand and post it to the Interaction Handler */
                    EventManager.Instance.PostImmediately(new RequestExecuteCommandEvent(command, primaryID));
            }
        }

        #endregion Methods 
    }
}
