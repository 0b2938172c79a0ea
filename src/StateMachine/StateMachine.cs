namespace WELRENIX.StateMachine
{
	/// <summary>
	/// Runs at most one state at a time for its owner. Changing the state exits the old one before
	/// the new one enters.
	/// </summary>
	public class StateMachine<T>
	{
		private T m_owner;
		private IState<T> m_currentState = null;

		public StateMachine(T owner)
		{
			m_owner = owner;
		}

		public void ChangeState(IState<T> newState)
		{
			Exit();

			m_currentState = newState;

			if (m_currentState != null)
			{
				m_currentState.Enter(m_owner);
			}
		}

		public void Update()
		{
			if (m_currentState != null)
			{
				m_currentState.Update(m_owner);
			}
		}

		/// <summary>
		/// Exits the current state and leaves the machine without one.
		/// </summary>
		public void Exit()
		{
			if (m_currentState != null)
			{
				IState<T> oldState = m_currentState;
				m_currentState = null;
				oldState.Exit(m_owner);
			}
		}
	}
}
