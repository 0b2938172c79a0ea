using WELRENIX.EventSystem;
using WELRENIX.Main;

namespace WELRENIX.TransitionSystem
{
	/// <summary>
	/// Runs one screen transition at a time. StartTransition covers the screen and posts
	/// TransitionReadyEvent once it is covered; EndTransition uncovers it, destroys the
	/// transition and posts TransitionCompleteEvent. A start while a transition is running reuses
	/// it, so a scene load that follows a new game keeps the screen covered in between.
	/// </summary>
	public sealed class TransitionManager
	{
		public static TransitionManager Instance
		{
			get
			{
				return m_instance;
			}
		}

		/// <summary>
		/// The running transition, or null when the screen is not covered.
		/// </summary>
		public ITransition CurrentTransition { get; private set; }

		/// <summary>
		/// Whether the running transition has finished its intro.
		/// </summary>
		public bool isCovered { get; private set; }

		private TransitionManager()
		{
		}

		/// <summary>
		/// Covers the screen. The fade to black is the only transition there is, so every id
		/// gives one; target names the object the transition is about.
		/// </summary>
		public void StartTransition( string transitionId, string target )
		{
			if( CurrentTransition == null )
			{
				CurrentTransition = WelrenixBase.CreateInstance<FadeToBlackTransition>();
				CurrentTransition.Target = target;
				CurrentTransition.AddDelegate( OnTransitionState );
				isCovered = false;
				m_ending = false;

				EventManager.Instance.PostImmediately( new TransitionStartedEvent() );
				CurrentTransition.Intro();
			}
			else
			{
				CurrentTransition.Target = target;

				// Already covered: whoever starts now is told at once; otherwise the running
				// intro tells everybody when it ends.
				if( isCovered && !m_ending )
					EventManager.Instance.Post( new TransitionReadyEvent( CurrentTransition ) );
			}
		}

		/// <summary>
		/// Uncovers the screen; does nothing unless a transition has covered it.
		/// </summary>
		public void EndTransition()
		{
			if( CurrentTransition != null && isCovered && !m_ending )
			{
				m_ending = true;
				CurrentTransition.Outro();
			}
		}

		private void OnTransitionState( ITransition transition )
		{
			if( !m_ending )
			{
				isCovered = true;
				EventManager.Instance.Post( new TransitionReadyEvent( transition ) );
			}
			else
			{
				transition.RemoveDelegate( OnTransitionState );
				transition.Destroy();

				CurrentTransition = null;
				isCovered = false;
				m_ending = false;

				EventManager.Instance.Post( new TransitionCompleteEvent() );
			}
		}

		private bool m_ending = false;

		private static readonly TransitionManager m_instance = new TransitionManager();
	} // End class TransitionManager
} // End namespace WELRENIX.TransitionSystem
