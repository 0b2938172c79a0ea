using System;
using Object = System.Object;
using UnityEngine;
using WELRENIX.EventSystem;
using WELRENIX.GameData.Serializables;
using WELRENIX.Main;
using WELRENIX.Animation;
using WELRENIX.Settings;
using WELRENIX.Settings.Serializables;
using WELRENIX.Utility;

namespace WELRENIX.Input.Commands
{
	/// <summary>
	/// Examine has no failure string and a zero count; the message comes from the item's current
	/// state.
	/// </summary>
	public class GameCommandExamine : GameCommand
    {
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the GameCommandExamine class.
        /// </summary>
        public GameCommandExamine()
            : base(CommandType.Examine, string.Empty, 0)
        {}
        #endregion

        #region Methods
        /// <summary>
        /// Gets the default message that would be stated if no specific interaction exists for the given item.
        /// </summary>
        /// <param name="interactionData">Data for the item to examine.</param>
        /// <returns>The message string to state.</returns> 
		public override string GetDefaultMessage(InteractionData interactionData)
        {
            // Uses the primary item's current state description as the fallback text.
            return interactionData.PrimaryCurrentState.Description;
        }
        #endregion
    }
}
