namespace WELRENIX.Input
{
	/// <summary>
	/// The object that turns player commands into queued actions and runs them.
	/// </summary>
	public interface ICommandHandler
	{
	}
}
