using UnityEngine;
using WELRENIX.Input;
using WELRENIX.Input.Keyboard;
using WELRENIX.GUI.Objects;


namespace WELRENIX.GUI
{
    /// <summary>
    /// A dialog with a title, a message, and an 'OK' button
    /// </summary>
    public class NotifierDialog : FadingWindow
    {
        #region dialog members

        public WelrenixLabel Title = null;
        public WelrenixLabel Message = null;
        public WelrenixButton OkButton = null;
        public GameObject BackgroundTransparency = null;

        #endregion dialog members

        #region controller

        #region initialization

        /// <summary>
        /// Starts hidden with empty text and the OK button wired, and stays hidden until a Show
        /// overload is called.
        /// </summary>
        protected override void DoAwake()
        {
            base.DoAwake ();

            // init the title and message, null the ok button callback
            SetTitle ("");
            SetMessage ("");
            SetBGTransparencyVisible (true);
            OkButton.OnClickHandler = OnOkClicked;

            Hide ();
        }

		public void Show(string title, string message)
		{
			Show (title, message, string.Empty, null);
			base.Show ();
		}

		private void OnEscPressed(string id)
		{
			// Escape closes the dialog without running the OK callback.
			Hide();
		}

        /// <summary>
        /// Call this to show the notifier dialog - it starts the show
        /// </summary>
        public void Show(string title, string message, string okText)
        {
            Show (title, message, okText, null);
			base.Show (); // start showing the dialog
        }

        /// <summary>
        /// Call this to show the notifier dialog - it starts the show
        /// </summary>
        public void Show(string title, string message, string okText, Callback OkHandler)
        {
            SetTitle (title);
            SetMessage (message);

            // Only string.Empty keeps the current label. A null okText is passed through to the
            // button.
            if (okText != string.Empty)
                SetOkButtonText (okText);

            // A null handler keeps the callback from an earlier Show, so a reused dialog can run
            // an older callback.
            if(OkHandler != null)
                SetOkButtonHandler (OkHandler);

			// This uses a fixed id, so each Show pushes another entry. Hide pops one, and only
			// when it is on top.
			InputManager.Instance.GetInputHandler<EscHandler>().AddEscHandler("NotifierDialog", OnEscPressed);

			base.Show ();
        }

		public override void Hide()
		{
			// The esc entry is removed before fading out, so escape during the fade reaches
			// whatever is beneath.
			EscHandler handler = InputManager.Instance.GetInputHandler<EscHandler>();
			if(handler != null)
				handler.PopIfLastId("NotifierDialog");

			base.Hide();

		}

        #endregion initialization

        #region accessors

        /// <summary>
        /// Sets the title of the dialog
        /// </summary>
        /// <param name="title"></param>
        public void SetTitle(string title)
        {
			Title.Text = title;
        }

        /// <summary>
        /// Sets the message of the dialog
        /// </summary>
        public void SetMessage(string message)
        {
			Message.Text = message;
        }

        /// <summary>
        /// Sets the text to go on the 'OK' button - must be set before the 'OK' button is
        /// displayed or text will not update
        /// </summary>
        public void SetOkButtonText(string text)
        {
            OkButton.Text = text;
        }

        /// <summary>
        /// Turns on or off the background transparency
        /// </summary>
        public void SetBGTransparencyVisible(bool on)
        {
            BackgroundTransparency.SetActive (on);
        }

        /// <summary>
        /// Sets the callback method to call when the 'OK' button is clicked
        /// </summary>
        public void SetOkButtonHandler(Callback handler)
        {
            m_onOkCallback = handler;
        }
        #endregion accessors

        #region event handlers

        /// <summary>
        /// Event handler for when the 'OK' button is clicked. It calls the callback and hides the dialog.
        /// </summary>
		private void OnOkClicked(WelrenixButton btn)
        {
            // The callback runs before Hide, while the dialog is still in its shown state.
            if(m_onOkCallback != null)
                m_onOkCallback();

            Hide ();
        }
        #endregion event handlers

        #endregion controller

        private Callback m_onOkCallback = null;
    }


}
