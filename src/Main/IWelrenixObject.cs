namespace WELRENIX.Main
{
	/// <summary>
	/// Any object that joins the GameController registry.
	/// </summary>
	public interface IWelrenixObject
	{
	}
}
