/*
 * Collects a difficulty and a tutorial choice and passes them to a callback supplied through
 * SetOnNewGameCallback. Checking a difficulty box sets the message text and the difficulty string
 * and enables OK. Unchecking does nothing, so the last box checked wins. OK and Cancel both
 * disable the two buttons and hide the dialog, with OK first invoking the callback.
 */
using WELRENIX.GameData;
using WELRENIX.GUI.Objects;
using WELRENIX.Sound;
using WELRENIX.Utility;
using System.Xml.Serialization;
using UnityEngine;
using WELRENIX.Main;

namespace WELRENIX.GUI
{
	public class NewGameDialog : DialogBase
	{
		public WelrenixLabel Title = null;
		public WelrenixLabel Message = null;
		public WelrenixButton OkButton = null;
		public WelrenixButton CancelButton = null;
		public WelrenixCheckbox EasyCheckbox = null;
		public string EasyMessage = string.Empty;
		public WelrenixCheckbox MedCheckbox = null;
		public string MedMessage = string.Empty;
		public WelrenixCheckbox HardCheckbox = null;
		public string HardMessage = string.Empty;
		public WelrenixCheckbox TutorialCheckbox = null;
		public bool TutorialActive = true;

		/// <summary>
		/// Stays "notset" until a difficulty checkbox reports that it is checked.
		/// </summary>
		private string m_difficulty = "notset";
		private Callback<string, bool> m_onNewGameCallback;

		protected override void DoAwake()
		{
			base.DoAwake();
			Message.Text = "";

			// OK starts disabled and is enabled only by a checked difficulty box.
			OkButton.Mode = WelrenixButton.ButtonMode.Disabled;
			OkButton.OnClickHandler = OnOkClicked;
			CancelButton.OnClickHandler = OnCancelClicked;

			EasyCheckbox.OnCheckedHandler = OnEasyChecked;
            MedCheckbox.OnCheckedHandler = OnMedChecked;
            HardCheckbox.OnCheckedHandler = OnHardChecked;
			TutorialCheckbox.OnCheckedHandler = OnTutorialChecked;

			// Set after the handlers are attached, so if assigning IsChecked raises
			// OnCheckedHandler, Medium is chosen and OK enabled from the start.
			TutorialCheckbox.IsChecked = true;
			MedCheckbox.IsChecked = true;
		}

		private void OnTutorialChecked(bool isChecked)
		{
			if (isChecked) TutorialActive = true;
			else TutorialActive = false;
		}

		public void SetOnNewGameCallback(Callback<string, bool> callback)
		{
			m_onNewGameCallback = callback;
		}

		private void OnOkClicked(WelrenixButton btn)
		{
            // Without a callback only an error is logged, and the dialog stays open with its
            // buttons unchanged.
            if (m_onNewGameCallback == null)
            {
                Debugger.LogFormat(Debugger.Severity.Error,
                    "You have to call SetOnNewGameCallback for this dialog to function");
            }
            else
            {
                // Both buttons are disabled before the callback runs, so no further click can be
                // handled before the dialog hides.
                OkButton.Mode = WelrenixButton.ButtonMode.Disabled;
                CancelButton.Mode = WelrenixButton.ButtonMode.Disabled;
                m_onNewGameCallback(m_difficulty,TutorialActive);
                Hide();
            }
		}

		private void OnCancelClicked(WelrenixButton btn)
		{
			OkButton.Mode = WelrenixButton.ButtonMode.Disabled;
			CancelButton.Mode = WelrenixButton.ButtonMode.Disabled;
			Hide();
		}

		private void OnEasyChecked(bool isChecked)
		{
			if (isChecked)
			{
				Message.Text = EasyMessage;
				// Passed to the callback as it stands, one of "Easy", "Medium" or "Hard".
				m_difficulty = "Easy";
				OkButton.Mode = WelrenixButton.ButtonMode.Enabled;
			}
		}

		private void OnMedChecked(bool isChecked)
		{
			if (isChecked)
			{
				Message.Text = MedMessage;
				m_difficulty = "Medium";
				OkButton.Mode = WelrenixButton.ButtonMode.Enabled;
			}
		}

		private void OnHardChecked(bool isChecked)
		{
			if (isChecked)
			{
				Message.Text = HardMessage;
				m_difficulty = "Hard";
				OkButton.Mode = WelrenixButton.ButtonMode.Enabled;
			}
		}
	}
}
