namespace WELRENIX.Utility
{
	/// <summary>
	/// An object whose alpha can be faded over time. FadeEnded is called with the fader when a
	/// fade reaches its target.
	/// </summary>
	public interface IFader
	{
	}
}
