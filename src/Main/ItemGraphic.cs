using UnityEngine;
using WELRENIX.Utility;

namespace WELRENIX.Main
{
	/// <summary>
	/// One graphic of an item or a scene, shown while its owner is in the state StateID names.
	/// With an ObjectFader beside it the graphic fades in and out; without one it is switched at
	/// once.
	/// </summary>
	public class ItemGraphic : WelrenixBase
	{
		/// <summary>
		/// The id of the state this graphic belongs to.
		/// </summary>
		public string StateID;

		/// <summary>
		/// Shows or hides the graphic; a duration of zero or less switches it at once.
		/// </summary>
		public void Enable(bool on, float fadeDuration)
		{
			ObjectFader fader = GetComponent<ObjectFader>();

			if (fader == null || fadeDuration <= 0f)
			{
				if (fader != null)
					fader.Alpha = on ? 1f : 0f;

				gameObject.SetActive(on);
				return;
			}

			if (on)
			{
				gameObject.SetActive(true);
				fader.FadeEnded = null;
				fader.FadeIn(fadeDuration);
			}
			else if (gameObject.activeSelf)
			{
				// Hidden once the fade has ended, so the graphic stops taking clicks.
				fader.FadeEnded = OnFadedOut;
				fader.FadeOut(fadeDuration);
			}
		}

		private void OnFadedOut(IFader fader)
		{
			gameObject.SetActive(false);
		}
	}
}
