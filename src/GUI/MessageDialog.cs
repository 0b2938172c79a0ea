/*
 * A reusable message box with a title, a message and up to three buttons whose labels and
 * visibility come from a DialogType. Callers set the text, the type and optional handlers for
 * buttons 1 and 2, and a click runs the handler and then hides the dialog. Button 3 shares button
 * 2's click path, so in Ok and Continue modes, where only button 3 is visible, the button 2
 * handler fires. PauseActions asks the event system to delay actions, and destroying the dialog
 * then posts the matching completion.
 */
using WELRENIX.EventSystem;
using WELRENIX.GUI.Objects;
using WELRENIX.Input;
using WELRENIX.Sound;
using WELRENIX.Utility;
using UnityEngine;

namespace WELRENIX.GUI
{
	public class MessageDialog : DialogBase
	{
		public enum DialogType
		{
			YesNo,
			Ok,
			Continue,
			OkCancel,
			PreviousNext
		}

		public WelrenixLabel Title = null;
		public WelrenixLabel Message = null;
		public WelrenixButton Button1Object = null;
		public WelrenixButton Button2Object = null;
		public WelrenixButton Button3Object = null;
		public GameObject CloseButton = null;
		public GameObject BackgroundTransparency = null;
		private Callback OnButton1Handler;
		private Callback OnButton2Handler;
		private DialogType m_type;
		private bool m_pauseActions = false;

		protected override void DoAwake()
		{
			base.DoAwake();

			Button1Object.OnClickHandler = Button1Pressed;
			Button2Object.OnClickHandler = Button2Pressed;
			// Button 3 runs the same method as button 2, so SetButton2Hander covers both.
			Button3Object.OnClickHandler = Button2Pressed;
			
			// Clears any leftover label text and by default shows both the backdrop and the close
			// button.
			SetTitle("");
			SetMessage("");

			SetBGTransparencyVisible(true);
			SetCloseButtonVisible(true);
		}

		protected override void DoDestroy()
		{
			base.DoDestroy();
			// Pairs with PauseActions: the delay request posted there is answered with
			// ActionCompletedEvent when the dialog is destroyed.
			if(m_pauseActions)
				EventManager.Instance.PostImmediately(new ActionCompletedEvent());
			//dereference on delete
			Title = null;
			Message = null;
			Button1Object = null;
			Button2Object = null;
			Button3Object = null;
			CloseButton = null;
			BackgroundTransparency = null;
			OnButton1Handler = null;
			OnButton2Handler = null;
		}

		protected override void AddMessageHandlers()
		{
			base.AddMessageHandlers();
			// A CloseGenericDialog message hides this dialog directly.
			GuiManager.Instance.AddHandler(GuiMessages.CloseGenericDialog, Hide);
		}

		protected override void RemoveMessageHandlers()
		{
			base.RemoveMessageHandlers();
			GuiManager.Instance.RemoveHandler(GuiMessages.CloseGenericDialog, Hide);
		}

		public void SetTitle(string title)
		{
			Title.Text = title;
		}

		public void SetMessage(string message)
		{
			Message.Text = message;
		}

		public void SetButton1Text(string text)
		{
			Button1Object.Text = text;
		}

		public void SetButton2Text(string text)
		{
			Button2Object.Text = text;
		}

		public void SetButton3Text(string text)
		{
			Button3Object.Text = text;
		}

		public void SetBGTransparencyVisible(bool on)
		{
			BackgroundTransparency.SetActive(on);
		}

		public void SetCloseButtonVisible(bool on)
		{
			CloseButton.SetActive(on);
		}

		public void SetType(string type)
		{
			// Matching ignores case, and any unrecognized string, "ok" included, falls back to Ok.
			// A null string throws at ToLower.
			switch(type.ToLower())
			{
				case "yesno":
					SetType(DialogType.YesNo);
					break;
				case "continue":
					SetType(DialogType.Continue);
					break;
				case "okcancel":
					SetType(DialogType.OkCancel);
					break;
				case "previousnext":
					SetType(DialogType.PreviousNext);
					break;
				default:
					SetType(DialogType.Ok);
					break;
			}
		}
		public void SetType(DialogType type)
		{
			m_type = type;
			// Buttons are only deactivated here, never reactivated, so a dialog reused after an Ok
			// or Continue type keeps buttons 1 and 2 hidden. For YesNo, button 1 is NO and button
			// 2 is YES, so the affirmative handler goes through SetButton2Hander.
			switch(m_type)
			{
				case DialogType.YesNo:
					Button1Object.Text = WelrenixLocalization.Instance.GetUnkeyed("NO");
					Button2Object.Text = WelrenixLocalization.Instance.GetUnkeyed("YES");
					Button3Object.gameObject.SetActive(false);
					break;
				case DialogType.Ok:
					Button1Object.gameObject.SetActive(false);
					Button2Object.gameObject.SetActive(false);
					Button3Object.Text = WelrenixLocalization.Instance.GetUnkeyed("OK");
					break;
				case DialogType.OkCancel:
					Button1Object.Text = WelrenixLocalization.Instance.GetUnkeyed("CANCEL");
					Button2Object.Text = WelrenixLocalization.Instance.GetUnkeyed("OK");
					Button3Object.gameObject.SetActive(false);
					break;
				case DialogType.PreviousNext:
					Button1Object.Text = WelrenixLocalization.Instance.GetUnkeyed("PREVIOUS");
					Button2Object.Text = WelrenixLocalization.Instance.GetUnkeyed("NEXT");
					Button3Object.gameObject.SetActive(false);
					break;
				case DialogType.Continue:
					Button1Object.gameObject.SetActive(false);
					Button2Object.gameObject.SetActive(false);
					Button3Object.Text = WelrenixLocalization.Instance.GetUnkeyed("CONTINUE");
					break;
			}

		}

		public void SetButton1Hander(Callback handler)
		{
			OnButton1Handler = handler;
		}

		public void SetButton2Hander(Callback handler)
		{
			OnButton2Handler = handler;
		}

		private void Button1Pressed(WelrenixButton btn)
		{
			if (OnButton1Handler != null)
            {
                OnButton1Handler();
                Hide();
                return;
            }
            // Without a handler, only OkCancel and YesNo close on button 1; in PreviousNext mode
            // the dialog stays open.
            if (m_type == DialogType.OkCancel || m_type == DialogType.YesNo)
            {
                Hide();
            }
		}

		private void Button2Pressed(WelrenixButton btn)
		{
			if (OnButton2Handler != null)
            {
                OnButton2Handler();
                Hide();
                return;
            }
            // Buttons 2 and 3 always hide the dialog, with or without a handler.
            Hide();
        }
        public void PauseActions()
        {
            m_pauseActions = true;
			// Posted immediately, so the request is sent before this method returns. The flag
			// makes DoDestroy post the completion.
			EventManager.Instance.PostImmediately(new ActionDelayRequest(-1));
        }
	}
}
