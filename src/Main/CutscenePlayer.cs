using System.Collections;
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

		protected override void DoStart()
		{
			EventManager.Instance.Subscribe<SkipCutscene>(OnSkipCutscene);

			m_playing = true;
			EventManager.Instance.Post(new CutsceneStartedEvent());
			GuiManager.Instance.Post(GuiMessages.ShowSkipCutsceneDialog);
			StartCoroutine(Play());
		}

		protected override void DoDestroy()
		{
			EventManager.Instance.Unsubscribe<SkipCutscene>(OnSkipCutscene);
		}

		private IEnumerator Play()
		{
			yield return new WaitForSeconds(Duration);
			Complete();
		}

		private void OnSkipCutscene(SkipCutscene theEvent)
		{
			StopAllCoroutines();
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
