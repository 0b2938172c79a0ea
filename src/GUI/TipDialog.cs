/*
 * A tip window that fills in its title, message and optional sprite only after SetData confirms
 * the tip matches its size and image slot. Filling it posts ActionDelayRequest(false), and
 * destroying it posts ActionCompletedEvent. Hiding with the checkbox ticked turns the tips option
 * off and saves settings.
 */
using System;
using UnityEngine;
using WELRENIX.Input;
using WELRENIX.Input.Keyboard;
using WELRENIX.GUI.Objects;
using WELRENIX.Save;
using WELRENIX.Settings;
using WELRENIX.Settings.Serializables;
using WELRENIX.GameData;
using WELRENIX.GameData.Serializables;

namespace WELRENIX.GUI
{
    /// <summary>
    /// A dialog with a title, a message, and an 'OK' button
    /// </summary>
	public class TipDialog : DialogBase 
	{
        public TipData.Size Type;
        public WelrenixLabel Title;
        public WelrenixLabel Message;
        public WelrenixGuiSprite Image;
        public WelrenixCheckbox DisableTips;

		protected override void DoStart()
		{
			// Hidden state and zero alpha are set before base start, so the fade-in that
			// DialogBase starts there begins from fully transparent.
			m_state = WindowState.Hidden;
			SetAlpha(0); //start hidden
			base.DoStart();
		}

        protected override void DoDestroy()
        {
            base.DoDestroy ();
			EventSystem.EventManager.Instance.PostImmediately(new Input.ActionCompletedEvent());
        }

        public void SetData(TipData data)
        {
            // The dialog is reset to hidden and transparent so the fade-in runs from zero. Each of
            // the three mismatches logs an error and returns without filling the labels or
            // starting a show.
            m_state = WindowState.Hidden;
            SetAlpha(0);
			
            if(data.size != Type)
            {
                Debugger.Log(Debugger.Severity.Error, "Trying to display the wrong size of tip for some reason.");
            }
            else if(Image == null && !string.IsNullOrEmpty(data.imageName))
            {
                Debugger.Log(Debugger.Severity.Error, "Trying to display a tip with an image that has no image.");
            }
            else if(Image != null && string.IsNullOrEmpty(data.imageName))
            {
                Debugger.Log(Debugger.Severity.Error, "Trying to display a tip without an image that has an image.");
            }
            else
            {
                Title.Text = data.title;
                Message.Text = data.message;
                if(Image != null)
                {
                    Image.SpriteName = data.imageName;
                    Image.MakePixelPerfect();
                }
                EventSystem.EventManager.Instance.PostImmediately(new Input.ActionDelayRequest(false));
                StartShow();
            }
        }

        protected override void StartHide()
        {
            base.StartHide();

            // The checkbox is read as the fade-out begins, and the change is written to settings
            // at once.
            if(DisableTips.IsChecked)
            {
                BooleanSetting tipsActive = SettingsManager.Instance.GetSetting<BooleanSetting>("Options.TipsActive");
                tipsActive.Value = false;
                SettingsManager.Instance.Save();
            }
        }


    }
}
