namespace WELRENIX.GUI
{
	/// <summary>
	/// Handler with no arguments, used for GUI messages and button callbacks.
	/// </summary>
	public delegate void Callback();

	/// <summary>
	/// Handler with one argument.
	/// </summary>
	public delegate void Callback<T>(T arg1);

	/// <summary>
	/// Handler with two arguments.
	/// </summary>
	public delegate void Callback<T, U>(T arg1, U arg2);

	/// <summary>
	/// Handler with three arguments.
	/// </summary>
	public delegate void Callback<T, U, V>(T arg1, U arg2, V arg3);
}
