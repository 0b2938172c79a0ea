using UnityEngine;
using WELRENIX.EventSystem;
using WELRENIX.GUI;
using WELRENIX.GUI.Windows.Events;

namespace WELRENIX.Main
{
	/// <summary>
	/// Plays the cutscene of the scene it sits in: it starts with the scene, offers the skip
	/// dialog, and ends after Duration seconds or when the player skips it.
	/// </summary>
	public class CutscenePlayer : WelrenixBase
	{
		/// <summary>
		/// How long the cutscene plays, in seconds.
		/// </summary>
		public float Duration = 5f;

		private bool m_playing = false;
		private float m_endTime = 0f;

		protected override void DoStart()
		{
			EventManager.Instance.Subscribe<SkipCutscene>(OnSkipCutscene);

			m_playing = true;
			m_endTime = Time.time + Duration;
			EventManager.Instance.Post(new CutsceneStartedEvent());
			GuiManager.Instance.Post(GuiMessages.ShowSkipCutsceneDialog);
		}

		/// <summary>
		/// Ends the cutscene once its time has run out.
		/// </summary>
		protected override void DoUpdate()
		{
			if (m_playing && Time.time >= m_endTime)
				Complete();
		}

		protected override void DoDestroy()
		{
			EventManager.Instance.Unsubscribe<SkipCutscene>(OnSkipCutscene);
		}

		private void OnSkipCutscene(SkipCutscene theEvent)
		{
			Complete();
		}

		/// <summary>
		/// Ends the cutscene once, whichever way it ended.
		/// </summary>
		private void Complete()
		{
			if (m_playing)
			{
				m_playing = false;
				EventManager.Instance.Post(new CutsceneCompletedEvent());
			}
		}
	}
}
