/*
 * Command-handler state held while a queued action list runs. On entry it swallows Escape, blocks
 * the hide and more hotkeys, and listens for queue completion, game unloading and interface loads.
 * On exit it undoes all of these. A completed queue or an unloading game returns the super state
 * to AwaitingInput, and an interface loaded while actions run has its commands disabled again.
 */
using WELRENIX.EventSystem;
using WELRENIX.GUI;
using WELRENIX.Input;
using WELRENIX.Input.Keyboard;
using WELRENIX.Save;
using System.Collections.Generic;
using UnityEngine;

namespace WELRENIX.Commander.States
{
	class ActionsInProgress : CommandHandlerState
	{
		string m_escapeCallbackId = "CommandHandler_NoEscape";

		public ActionsInProgress(CommandHandlerState superState) : base(superState)
		{
		}

		protected override void DoEnter()
		{
			NoEscape (m_escapeCallbackId);
			KeyConfig.Instance.BlockHotkeys("CommandHandler", new List<string>() { "hide", "more",});

			EventManager.Instance.Subscribe<ActionQueueCompletedEvent>(OnActionQueueCompleted);
			EventManager.Instance.Subscribe<GameUnloading>(OnGameUnloading);
			EventManager.Instance.Subscribe<InterfaceLoadedEvent>(OnInterfaceLoaded);
		}
        
        protected override void DoExit()
		{
			EventManager.Instance.Unsubscribe<ActionQueueCompletedEvent>(OnActionQueueCompleted);
			EventManager.Instance.Unsubscribe<GameUnloading>(OnGameUnloading);
			EventManager.Instance.Unsubscribe<InterfaceLoadedEvent>(OnInterfaceLoaded);

			KeyConfig.Instance.ClearBlock("CommandHandler");

			InputManager.Instance.GetInputHandler<EscHandler>().RemoveId(m_escapeCallbackId);
		}

		/// <summary>
		/// Acts as the Escape callback under its own ID. When called with that ID it registers
		/// itself again, so Escape keeps being swallowed until DoExit removes the ID.
		/// </summary>
		void NoEscape(string id)
		{
			if (id == m_escapeCallbackId)
				InputManager.Instance.GetInputHandler<EscHandler>().AddEscHandler (m_escapeCallbackId, NoEscape);
		}

        void OnActionQueueCompleted(ActionQueueCompletedEvent e)
        {
            SuperState.ChangeState(new AwaitingInput(SuperState));
        }

		void OnGameUnloading(GameUnloading e)
		{
			SuperState.ChangeState(new AwaitingInput(SuperState));
		}

		protected virtual void OnInterfaceLoaded(InterfaceLoadedEvent e)
		{
			GuiManager.Instance.Post(GuiMessages.DisableCommands);
		}

	}
}
