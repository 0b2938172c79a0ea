/*
 * Waits for one key press, hands its KeyCode to a callback set through Setup, then hides. Key
 * events are read in OnGUI only while the window is showing. Keys in the ignore list are skipped,
 * and an optional click sound plays before the callback.
 */
using WELRENIX.EventSystem;
using WELRENIX.GUI.Objects;
using WELRENIX.Input;
using WELRENIX.Sound;
using WELRENIX.Utility;
using UnityEngine;
using System.Collections.Generic;

namespace WELRENIX.GUI
{
	public class PressKeyDialog : DialogBase
	{
		public Callback<KeyCode> OnKeyPressedHandler = null;
		public WelrenixLabel Command = null;
		public string OnClickSound = string.Empty;
		private List<KeyCode> m_ignoreList = null;
		private KeyCode m_handledKey = KeyCode.None;

		protected override void DoAwake()
		{
			// This dialog posts no DialogLaunched or DialogClosed events.
			m_postEvents = false;
			base.DoAwake();
		}

		protected override void AddMessageHandlers()
		{
			base.AddMessageHandlers();
			GuiManager.Instance.AddHandler(GuiMessages.CloseGenericDialog,OnCloseGeneric);
		}

		protected override void RemoveMessageHandlers()
		{
			base.RemoveMessageHandlers();
			GuiManager.Instance.RemoveHandler(GuiMessages.CloseGenericDialog,OnCloseGeneric);
		}

		private void OnCloseGeneric()
		{
			Hide();
		}

		public void Setup(string CommandText, Callback<KeyCode> handler, List<KeyCode> ignore = null)
		{
			// Passing null keeps any ignore list set by an earlier Setup.
			if (ignore != null)
			{
				m_ignoreList = ignore;
			}

			Command.Text = CommandText;
			// Must be non-null before the dialog shows, since OnGUI calls it without a check.
			OnKeyPressedHandler = handler;
		}

		public void OnGUI()
		{
			if (m_state == WindowState.Showing)
			{
                Event e = Event.current;
				if(e.isKey && e.keyCode != KeyCode.None)
				{
					// Unity's OnGUI delivers separate key events for one press, such as key down
					// and key up, so the last handled code is remembered and repeats are skipped.
					// It is never reset, so pressing the same key in a later showing is ignored
					// too.
					if (m_handledKey == e.keyCode) return;
					// Recorded before the ignore check, so an ignored key also suppresses its own
					// repeats.
					m_handledKey = e.keyCode;
					if(m_ignoreList != null)
					{
						if(m_ignoreList.Contains(e.keyCode))
						{
							return;
						}
					}
					if(!string.IsNullOrEmpty(OnClickSound))
					{
						// The clip is loaded on first use, before it is played.
						if (!SoundManager.Instance.isClipAlreadyLoaded(OnClickSound))
							SoundManager.Instance.LoadClip(OnClickSound);
						SoundManager.Instance.Play(OnClickSound);
					}
                    OnKeyPressedHandler(e.keyCode);
                    Hide();
				}
			}
		}
	}
}
