namespace WELRENIX.StateMachine
{
	/// <summary>
	/// One state of a StateMachine; each call is given the object the machine runs for.
	/// </summary>
	public interface IState<T>
	{
		void Enter(T owner);
		void Update(T owner);
		void Exit(T owner);
	}
}
