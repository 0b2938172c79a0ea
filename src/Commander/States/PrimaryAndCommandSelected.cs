/*
 * Drives input once a command that needs two items and its primary item are both chosen, while the
 * player picks the secondary target. On entry it marks the primary item selected, subscribes to
 * command, item, double-click and background events, shows a prompt and hides the popup commands.
 * On exit it unsubscribes, clears the prompt text and unmarks the primary. Clicking another item
 * or the scene background posts the command with the primary and that target at once. Clicking the
 * primary again, or deselecting the command, returns to NothingSelected.
 */
using System;
using WELRENIX.Input;
using WELRENIX.EventSystem;
using WELRENIX.GameData.Serializables;
using WELRENIX.GUI;
using WELRENIX.Main;
using WELRENIX.Input.Commands;
using WELRENIX.Utility;

namespace WELRENIX.Commander.States
{
    class PrimaryAndCommandSelected : CommandHandlerState
    {
        #region Properties (2) 

        private GameCommand SelectedCommand = null;
        /// <summary>
        /// SelectItem overwrites this, so DeselectItem always unmarks whichever item was marked
        /// last.
        /// </summary>
        private string PrimaryID = string.Empty;

        #endregion Properties 

        #region Constructors (1) 

        public PrimaryAndCommandSelected(CommandHandlerState superState,
            GameCommand command, string primaryID)
            : base(superState)
        {
            SelectedCommand = command;
            PrimaryID = primaryID;
        }

        #endregion Constructors 

        #region Methods (11) 

        // Protected Methods (6) 

        protected override void DoEnter()
        {
            // Make sure the primary object is selected
            SelectItem(PrimaryID);

            // Handlers are added after SelectItem, so marking the primary cannot trigger them.
            EventManager.Instance.Subscribe<CommandSelectedEvent>(OnCommandSelected);
            EventManager.Instance.Subscribe<ItemSelectedEvent>(OnItemSelected);
            EventManager.Instance.Subscribe<ItemDoubleClickedEvent>(OnItemDoubleClicked);
            EventManager.Instance.Subscribe<BackgroundClickedEvent>(OnBackgroundClicked);

            // Tell the player what is expected
            PromptForSecondarySelection();

            // Hide the visible - SCENE command set
            GuiManager.Instance.Post(GuiMessages.HidePopupCommands);
        }

        void OnRightClick(UnityEngine.KeyCode keyPressed)
        {
            // Deselect current command
            GuiManager.Instance.Post<bool>(GuiMessages.ClearCommandSelection, true);
            SuperState.ChangeState(new NothingSelected(SuperState));
        }

        protected override void DoExit()
        {
            EventManager.Instance.Unsubscribe<CommandSelectedEvent>(OnCommandSelected);
            EventManager.Instance.Unsubscribe<ItemSelectedEvent>(OnItemSelected);
            EventManager.Instance.Unsubscribe<ItemDoubleClickedEvent>(OnItemDoubleClicked);
            EventManager.Instance.Unsubscribe<BackgroundClickedEvent>(OnBackgroundClicked);

            // Clear command prompting
            GuiManager.Instance.Post(GuiMessages.ClearItemText);
            // This runs after the handlers are gone, so unmarking the primary cannot feed events
            // back into this state.
            DeselectItem();
        }

        private void OnCommandSelected(CommandSelectedEvent e)
        {
            // Only deselecting this same command leaves the state; selecting any other command is
            // ignored and the pending command stays.
            if (e.Command == SelectedCommand.Command && !e.SelectionState)
            {
                SuperState.ChangeState(new NothingSelected(SuperState));
            }
        }

        private void OnItemSelected(ItemSelectedEvent e)
        {
            // A second click on the primary cancels the pending command instead of using the item
            // as its own target.
            if (e.UniqueID == PrimaryID)
            {
                // Reselecting the same item or background if there is one deselects the item
                // and goes to nothing selected
                if (e.Item != null) e.Item.isSelected = false;
                GuiManager.Instance.Post(GuiMessages.ClearItemText);

                // Also deselect any selected commands.
                GuiManager.Instance.Post<bool>(GuiMessages.ClearCommandSelection, true);
                SuperState.ChangeState(new NothingSelected(SuperState));
            }
            else
            {
                // Any other item becomes the secondary, whether or not it is selectable. This
                // state does not change itself after posting.
                ExecuteCommand(PrimaryID, e.UniqueID);
            }
        }

        private void OnItemDoubleClicked(ItemDoubleClickedEvent e)
        {
            DeselectItem();
            // SelectItem also replaces PrimaryID, so the next line passes the double-clicked item
            // as the secondary with "self" as the primary. For example, with primary "key",
            // double-clicking "door" unmarks key, marks door and posts ("self", "door").
            SelectItem(e.Item.UniqueID);
            ExecuteCommand("self", PrimaryID);
        }

        private void OnBackgroundClicked(BackgroundClickedEvent e)
        {
            // User clicked outside of an item, use the scene actions
            if (!e.DoubleClicked)
            {
                GameData.Serializables.Scene scene = SceneManager.Instance.CurrentScene;
                if (scene != null)
                {
                    ExecuteCommand(PrimaryID, scene.ID);
                }
            }
        }

        // Private Methods (5) 

        private void SelectItem(string uniqueID)
        {
            // Every item whose UniqueID matches is marked, not just the first one found.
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

        private void PromptForSecondarySelection()
        {
            // Notify the system that the player has done something so we dont 
            // show the idle prompt or the command/secondary item prompt
            GuiManager.Instance.Post(GuiMessages.NotifyPlayerInitiatedAction);

            // Get current primary selected item
            ItemState primaryState = ItemManager.Instance.GetItemCurrentState(PrimaryID);
            // A missing state is only logged; the prompt below is still shown.
            if (primaryState == null)
                Debugger.LogFormat(Debugger.Severity.Error, "Unable to retrieve current state of PrimarySelectedItem - {0}.", PrimaryID);

            // The prompt is a ShowMessage run against the primary with CommandType.None.
            // ShowInRecord is set to false.
            ShowMessage show = new ShowMessage()
            {
                DefaultCase = DefaultStringGenerator.USE_START, ShowInRecord = false
            };

            show.Execute(new InteractionData(PrimaryID, null, CommandType.None));
        }


        private void ExecuteCommand(string primaryID, string secondaryID)
        {
            /* Create a requestexecutecommand and post it to the Interaction Handler */
            EventManager.Instance.PostImmediately(new RequestExecuteCommandEvent(SelectedCommand, primaryID, secondaryID));
        }

        #endregion Methods 
    }
}
