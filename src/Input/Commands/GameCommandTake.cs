using System;
using WELRENIX.GameData.Serializables;
using Action = WELRENIX.GameData.Serializables.Action;
using WELRENIX.Main;
using WELRENIX.Utility;

namespace WELRENIX.Input.Commands
{
	public class GameCommandTake : GameCommand
    {
        #region Data
        /// <summary>
        /// The message to say if the object is already owned.
        /// </summary>
        private string cantTakeMessage = "You can't take something you already own";
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the GameCommandTake class.
        /// </summary>
        public GameCommandTake() : base(CommandType.Take, DefaultStringGenerator.TAKE_CANT, 1)
        {
            // Localized once at construction, so a language change later does not update this
            // message.
            cantTakeMessage = WelrenixLocalization.Instance.GetUnkeyed(cantTakeMessage);
        }
        #endregion

        #region Methods
        /// <summary>
        /// Gets a interaction for the given item.
        /// </summary>
		/// <param name="interactionData">Data for the interaction to get.</param>
        /// <returns>A interaction for the item and this command, or null if none exists.</returns>
        public override Interaction GetInteraction(InteractionData interactionData)
        {
            InventoryItem invItem = InventoryManager.Instance.GetInventoryItem(interactionData.PrimaryItem);
            // An item already in the inventory yields a built-in interaction that only shows the
            // can't-take message, skipping any authored take interaction.
            if (invItem != null)
            {
                Interaction interaction = new Interaction();
                ShowMessage message = new ShowMessage();

                message.Messages.Add(cantTakeMessage);
                interaction.Actions.Add(message);

                return interaction;
            }
            else
            {
                return base.GetInteraction(interactionData);
            }
        }
        #endregion
    }
}
