using System;
using WELRENIX.Input;
using WELRENIX.Input.Commands;
using WELRENIX.EventSystem;
using WELRENIX.GameData.Serializables;
using WELRENIX.GUI;
using WELRENIX.Main;

namespace WELRENIX.Commander.States
{
    /// <summary>
    /// State with one item chosen and no command. Picking a command runs it on that item or, for a
    /// two-item command, waits for a secondary.
    /// </summary>
    class PrimarySelected : CommandHandlerState
    {
        #region Properties (1) 

        private string PrimaryID = string.Empty;

        #endregion Properties 

        #region Constructors (1) 

        public PrimarySelected(CommandHandlerState superState, string primaryID)
            : base(superState)
        {
            PrimaryID = primaryID;
        }

        #endregion Constructors 

        #region Methods (12) 

        // Protected Methods (5) 

        protected override void DoEnter()
        {
            // The item is marked selected before subscribing and unmarked in DoExit.
            SelectItem(PrimaryID);

            EventManager.Instance.Subscribe<CommandSelectedEvent>(OnCommandSelected);
            EventManager.Instance.Subscribe<ItemSelectedEvent>(OnItemSelected);
            EventManager.Instance.Subscribe<ItemDoubleClickedEvent>(OnItemDoubleClicked);
            EventManager.Instance.Subscribe<BackgroundClickedEvent>(OnBackgroundClicked);
        }

        protected override void DoExit()
        {
            EventManager.Instance.Unsubscribe<CommandSelectedEvent>(OnCommandSelected);
            EventManager.Instance.Unsubscribe<ItemSelectedEvent>(OnItemSelected);
            EventManager.Instance.Unsubscribe<ItemDoubleClickedEvent>(OnItemDoubleClicked);
            EventManager.Instance.Unsubscribe<BackgroundClickedEvent>(OnBackgroundClicked);

            DeselectItem();
        }

        private void OnCommandSelected(CommandSelectedEvent e)
        {
            // Command deselection is ignored in this state.
            if (e.SelectionState)
            {
                ExecuteCommand(e.Command);
            }
        }

        private void OnItemSelected(ItemSelectedEvent e)
        {
            // The current primary is unmarked before the lookup, so an unknown item leaves nothing
            // marked while PrimaryID stays unchanged.
            DeselectItem();

            // Get the state of the current item
            ItemState state = ItemManager.Instance.GetItemCurrentState(e.UniqueID);
            if (state == null)
            {
                Debugger.LogFormat(Debugger.Severity.Warning, "No current state found for item {0}", e.UniqueID);
                return;
            }

            // If the new item is not selectable, PrimaryID stays on the old, now unmarked item,
            // while the new item's popup is still shown.
            if (e.UniqueID != PrimaryID)
            {
                // Only select an item if the chosen item is not the same as the primary item (since the primary one was selected and already unselected)
                if (state.Selectable)
                {
                    // Select the secondary item   
                    SelectItem(e.UniqueID);
                }

                // Show the sub-menu as normal because they can select an inventory item again
                GuiManager.Instance.Post<string>(GuiMessages.ShowPopupCommands, e.UniqueID);
            }
            else
            {
                // Reselecting the same item or background - if there is one - deselects the item
                // and goes to nothing selected               
                SuperState.ChangeState(new NothingSelected(SuperState));
            }
        }

        private void OnItemDoubleClicked(ItemDoubleClickedEvent e)
        {
            // Enum.Parse throws for a null or unknown name, and EventManager's dispatch logs the
            // exception.
            CommandType commandType = (CommandType)Enum.Parse(typeof(CommandType), e.Item.CurrentState.DoubleClickCommand);
            if (commandType != CommandType.None)
            {
                // The double-clicked item becomes the primary before the command is built, so it
                // is the target.
                DeselectItem();
                SelectItem(e.Item.UniqueID);
                ExecuteCommand(commandType);
            }
        }

        private void OnBackgroundClicked(BackgroundClickedEvent e)
        {
            if (!e.DoubleClicked)
            {
                /* Do not execute a current scene event, show scene commands */
                SuperState.ChangeState(new NothingSelected(SuperState));

                /* Change clicker to scene state */
                GameData.Serializables.Scene scene = SceneManager.Instance.CurrentScene;
                // NothingSelected posts HidePopupCommands on entry, and the scene popup is posted
                // after the change of state. Background double-clicks do nothing here.
                if (scene != null) GuiManager.Instance.Post<string>(GuiMessages.ShowPopupCommands, scene.ID);
            }
        }

        // Private Methods (6) 

        private void SelectItem(string uniqueID)
        {
            // Rebinding PrimaryID here is what makes a later DeselectItem or ExecuteCommand act on
            // this item.
            PrimaryID = uniqueID;
            foreach (WelrenixItem item in GameController.Instance.GetObjects<WelrenixItem>())
            {
                if (item.UniqueID == PrimaryID)
                    item.isSelected = true;
            }
        }
        private void DeselectItem()
        {
            // Deselect the primary item
            foreach (WelrenixItem item in GameController.Instance.GetObjects<WelrenixItem>())
            {
                if (item.UniqueID == PrimaryID)
                    item.isSelected = false;
            }
        }

        private void ExecuteCommand(CommandType commandType)
        {
            /* Createa  requestexecutecommand and post it to the Interaction Handler */                  
            GameCommand command = GameCommand.FromCommandTypeFactory(commandType);
            if (command != null)
            {
                // Check if the commnand selected requires one or two items
                var interactionData = new InteractionData(PrimaryID, null, commandType);
                // Uses PrimaryID as it stands now, which a selection or double-click may have
                // rebound.
                if (command.RequiresTwoItems(interactionData))
                    SuperState.ChangeState(new PrimaryAndCommandSelected(SuperState, command, PrimaryID));
                else
                    /* Create a requestexecutecommand and post it to the Interaction Handler */
                    EventManager.Instance.PostImmediately(new RequestExecuteCommandEvent(command, PrimaryID));
            }
        }

        #endregion Methods 
    }
}
