using System.Collections;
using UnityEngine;

namespace WELRENIX.Animation
{
	/// <summary>
	/// Shakes its object for a moment: the "Hit" animation, which the hit command plays on the
	/// object with ID "Camera".
	/// </summary>
	public class ShakeAnimation : WelrenixAnimation
	{
		/// <summary>
		/// How long the shake lasts, in seconds.
		/// </summary>
		public float Duration = 0.3f;

		/// <summary>
		/// How far the object moves to each side.
		/// </summary>
		public float Strength = 0.1f;

		private Vector3 m_restPosition;

		protected override void DoAwake()
		{
			base.DoAwake();
			m_restPosition = transform.localPosition;
			AddFunction("Hit", Shake);
		}

		public override void Stop()
		{
			StopAllCoroutines();
			transform.localPosition = m_restPosition;
		}

		private IEnumerator Shake()
		{
			float side = Strength;
			for (float time = 0f; time < Duration; time += Time.deltaTime)
			{
				transform.localPosition = new Vector3(m_restPosition.x + side, m_restPosition.y, m_restPosition.z);
				side = -side;
				yield return null;
			}
			transform.localPosition = m_restPosition;
		}
	}
}
