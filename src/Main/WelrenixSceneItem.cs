namespace WELRENIX.Main
{
	/// <summary>
	/// An item placed in a scene, as opposed to one shown in the inventory.
	/// </summary>
	public class WelrenixSceneItem : WelrenixItem
	{
	}
}
