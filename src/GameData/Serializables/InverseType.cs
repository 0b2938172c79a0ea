namespace WELRENIX.GameData.Serializables
{
	/// <summary>
	/// Whether an interaction also answers when its two objects are given the other way round:
	/// never (no), as well (yes) or only then (only).
	/// </summary>
	public enum InverseType
	{
		no,
		yes,
		only
	}
}
