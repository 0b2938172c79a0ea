namespace WELRENIX.Input
{
	/// <summary>
	/// An input source registered with InputManager, which can enable, block and name it.
	/// </summary>
	public interface IInputHandler
	{
		string Name { get; }
		bool Enabled { get; set; }
		bool InputBlocked { get; set; }
	}
}
