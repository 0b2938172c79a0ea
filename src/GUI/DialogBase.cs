using System;
using UnityEngine;
using WELRENIX.Input;
using WELRENIX.Input.Keyboard;
using WELRENIX.GUI.Windows.Events;

namespace WELRENIX.GUI
{
    /// <summary>
    /// Base class for all dialog windows.
    /// Deriving classes should use DoStart and DoDestroy to do initialization and teardown.
    /// </summary>
	public class DialogBase : FadingWindow
    {
		protected bool m_postEvents = true;
		private string callbackId;

        /// <summary>
        /// Calls base, and initializes some other stuff. Deriving classes should use DoStart for setup.
        /// </summary>
		protected override void DoAwake()
        {
            base.DoAwake();
			// A fresh GUID per instance gives each dialog its own esc-stack entry and event
			// identity, so dialogs of the same type stay distinct.
			callbackId = System.Guid.NewGuid().ToString();
            // Registered in Awake, so the dialog is on the esc stack before it starts showing.
            InputManager.Instance.GetInputHandler<EscHandler>().AddEscHandler(callbackId, OnEscPressed);
        }

        /// <summary>
        /// Calls base, and removes the escape handler. Deriving classes should use DoDestroy for teardown.
        /// </summary>
        protected override void DoDestroy()
        {
            base.DoDestroy();
            EscHandler handler = InputManager.Instance.GetInputHandler<EscHandler>();
            // Removes the entry wherever it lies, also under an entry pushed later by another
            // dialog.
            if(handler != null)
                handler.RemoveId(callbackId);
        }

        /// <summary>
        /// Register handlers to handle closing the dialog
        /// </summary>
        protected override void AddMessageHandlers()
        {
            base.AddMessageHandlers();
            GuiManager.Instance.AddHandler(GuiMessages.CloseDialog, OnCloseDialog);
        }

        /// <summary>
        /// Unregister handlers to handle closing the dialog
        /// </summary>
        protected override void RemoveMessageHandlers()
        {
            base.RemoveMessageHandlers();
            GuiManager.Instance.RemoveHandler(GuiMessages.CloseDialog, OnCloseDialog);
        }

        /// <summary>
        /// Start showing the dialog when it is loaded into the scene
        /// </summary>
        protected override void DoStart()
        {
            base.DoStart();
            // Dialogs show themselves as soon as they start, so callers only need to instantiate
            // them.
            StartShow();

			if(m_postEvents)
			{
				EventSystem.EventManager.Instance.Post(new DialogLaunched(callbackId));
			}
        }

        /// <summary>
        /// GUI Message that allows deriving classes to add a callback for closing the dialog
        /// </summary>
        protected void OnCloseDialog()
        {
            Hide();
        }

        /// <summary>
        /// Hide the dialog and remove the EscHandler
        /// </summary>
        public override void Hide()
        {
			base.Hide();
            EscHandler handler = InputManager.Instance.GetInputHandler<EscHandler>();
            // The esc entry is removed when hiding begins, so escape during the fade-out goes to
            // the next entry down.
            handler.RemoveId(callbackId);

			if(m_postEvents)
			{
				EventSystem.EventManager.Instance.Post(new DialogClosed(callbackId));
			}

            StartHide();
        }

		protected override void HideComplete()
		{
			base.HideComplete();
			// Dialogs are one-shot. The object is destroyed once the fade-out completes, which
			// then runs DoDestroy.
			GameObject.Destroy(this.gameObject);
		}

        private void OnEscPressed(string id)
        {
            // The esc stack has already popped this entry before calling, and only this dialog's
            // own id triggers it.
            if (id == callbackId)
            {
                EscPressed();
                Hide();
            }
        }

        protected void EscPressed()
        {
        }
    }
}
