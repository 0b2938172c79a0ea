/*
 * Fades the screen to black on Intro and back from black on Outro, advancing the effect on every
 * update until it reports done. After that it deactivates the effect on each update but notifies
 * handlers only once per phase, because Intro and Outro reset the flag. One of them must run
 * before updates, since DoUpdate reads CurrentEffect.
 */
using UnityEngine;

using WELRENIX.PostProcess;

namespace WELRENIX.TransitionSystem
{
	public class FadeToBlackTransition : BaseTransition
	{
		private bool m_notified = false;
		private IEffect CurrentEffect { get; set; }

		protected override void DoAwake()
		{
			DontDestroyOnLoad( gameObject );
		}

		public override void Intro()
		{
			CurrentEffect = new FadeToBlack( 1f );
			CurrentEffect.Activate();

			m_notified = false;
		}

		public override void Outro()
		{
			CurrentEffect = new FadeFromBlack( 1f );
			CurrentEffect.Activate();

			m_notified = false;
		}

		protected override void DoUpdate()
		{
			if( !CurrentEffect.isDone )
			{
				CurrentEffect.Update();
			}
			else
			{
				CurrentEffect.Deactivate();

				if( !m_notified ) 
				{
					m_notified = true;
					NotifyHandlers();
				}
			}
		}

		public override void Destroy()
		{
			CurrentEffect = null;
			GameObject.Destroy(this.gameObject);
		}
	} // End class FadeToBlackTransition
} // End namespace WELRENIX.TransitionSystem
