/*
 * Base for transitions that survive scene loads and tell subscribed handlers when a phase ends.
 * Subclasses run Intro and Outro and then call NotifyHandlers. NotifyHandlers invokes every
 * delegate added with AddDelegate, passing this transition, and does nothing when none remain.
 */
using UnityEngine;

using WELRENIX.PostProcess;
using WELRENIX.Main;

namespace WELRENIX.TransitionSystem
{
	public abstract class BaseTransition : WelrenixBase, ITransition
	{
		private TransitionStateHandler m_handlers = null;
		public string Target { get; set; }

		public abstract void Intro();
		public abstract void Outro();
		public abstract void Destroy();

		protected override void DoAwake()
		{
			DontDestroyOnLoad( gameObject );
		}

		public void AddDelegate( TransitionStateHandler handler )
		{
			m_handlers += handler;
		}

		public void RemoveDelegate( TransitionStateHandler handler )
		{
			m_handlers -= handler;
		}

		protected void NotifyHandlers()
		{
			if( m_handlers != null )
			{
				m_handlers( this );
			}
		}

	} // End class BaseTransition
} // End namespace WELRENIX.TransitionSystem
