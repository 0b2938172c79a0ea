namespace WELRENIX.Input.QuickSelect
{
	/// <summary>
	/// One slot of the quick-select bar. The selection presentation handler on the same object
	/// draws its selected state.
	/// </summary>
	public class QuickSlot : WELRENIX.Main.WelrenixBase
	{
	}
}
