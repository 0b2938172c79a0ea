using System.Collections;
using UnityEngine;
using WELRENIX.GUI;
using WELRENIX.Main;

namespace WELRENIX.Utility
{
	/// <summary>
	/// Fades the alpha of its object by coroutine. A new fade replaces the running one, and
	/// FadeEnded is called once the alpha reaches the target, never within the call that
	/// starts the fade. Subclasses apply the alpha to what they draw.
	/// </summary>
	public class ObjectFader : WelrenixBase, IFader
	{
		private float m_alpha = 1f;
		private Callback<IFader> m_fadeEnded = null;

		public virtual float Alpha
		{
			get { return m_alpha; }
			set { m_alpha = value; }
		}

		public Callback<IFader> FadeEnded
		{
			get { return m_fadeEnded; }
			set { m_fadeEnded = value; }
		}

		public void FadeIn(float duration)
		{
			FadeTo(1f, duration);
		}

		public void FadeOut(float duration)
		{
			FadeTo(0f, duration);
		}

		public void FadeTo(float alpha, float duration)
		{
			StopAllCoroutines();
			StartCoroutine(Fade(alpha, duration));
		}

		private IEnumerator Fade(float target, float duration)
		{
			float start = Alpha;
			float elapsed = 0f;

			do
			{
				// Each step waits a frame first, so a caller can still set FadeEnded after starting.
				yield return null;
				elapsed += Time.deltaTime;
				Alpha = elapsed < duration ? start + (target - start) * (elapsed / duration) : target;
			}
			while (elapsed < duration);

			if (m_fadeEnded != null)
				m_fadeEnded(this);
		}
	}
}
