/*
 * An options menu that switches between mode sub-windows through a radio-button collection,
 * showing one at a time. Opening it sets two menu audio entries. Closing it hides the active mode,
 * clears the menu audio, posts an OptionsWindowClosing event carrying that mode, and destroys the
 * child box colliders.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using WELRENIX.EventSystem;
using WELRENIX.GameData.Serializables;
using WELRENIX.GUI.Objects;
using WELRENIX.Sound;
using WELRENIX.Utility;
using UnityEngine;
using WELRENIX.GUI.Windows.Events;

namespace WELRENIX.GUI
{
	public class OptionsWindow : DialogBase
	{
		public string StartingMode = "";
		public List<FadingWindow> ModeWindows = null;
		public RadioButtonCollection ModeSelector = null;
		private FadingWindow m_current;

		protected override void DoAwake()
		{
			base.DoAwake();
			if (ModeSelector != null)
			{
				ModeSelector.OnCheckedChanged = OnChangeMode;
			}

			// ModeWindows must be assigned. Every window except the one named StartingMode starts
			// fully transparent.
			foreach (FadingWindow window in ModeWindows)
			{
				if (window.Name != StartingMode)
				{
					window.SetAlpha(0);
				}
			}
		}

		protected override void StartShow()
		{
			base.StartShow();
			List<SceneAudio> audio = new List<SceneAudio>();
			audio.Add(new SceneAudio("settings", 1, false));
			audio.Add(new SceneAudio("retro_settings", 1, true));
			SceneAudioManager.Instance.SetMenuAudio(audio);
		}

		protected override void HideComplete()
		{
			base.HideComplete();
		}

		public void ChangeMode(string mode)
		{
			// Mode windows are matched on Name, so each radio checkbox ID must equal a window's
			// Name.
			FadingWindow windowToSet = ModeWindows.Find(c => c.Name == mode);
			if (windowToSet == null)
			{
				Debugger.Log(Debugger.Severity.Error,
					"Trying to set the options menu to a mode that doesnt exist.");
			}
			else
			{
				if (m_current != null)
				{
					m_current.Hide();
				}

				m_current = windowToSet;
				// The object is activated first, so Show runs on an active window even if it was
				// disabled.
				m_current.gameObject.SetActive(true);
				m_current.Show();
			}
		}

		private void OnChangeMode(WelrenixCheckbox box)
		{
			ChangeMode(box.ID);
		}

		public override void Hide()
		{
			base.Hide();
			// m_current is used without a check, so ChangeMode must have found a window at least
			// once before Hide is called.
			m_current.Hide();
			SceneAudioManager.Instance.SetMenuAudio(null);
			EventManager.Instance.Post(new OptionsWindowClosing(m_current));
			//clear all box colliders
			BoxCollider[] bc = GetComponentsInChildren<BoxCollider>();
			foreach (BoxCollider b in bc)
			{
				Destroy(b);
			}
		}
	}
}
