namespace WELRENIX.Utility
{
	/// <summary>
	/// What a scene load does with the game interface: the loader's default, show it, hide it, or
	/// unload it (back to the main menu).
	/// </summary>
	public enum UILoadOption
	{
		Default,
		Show,
		Hide,
		Unload
	}
}
