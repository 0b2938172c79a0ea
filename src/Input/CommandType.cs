namespace WELRENIX.Input
{
	/// <summary>
	/// The verbs the player can issue. The names are read from the game data as they are written,
	/// so they must match it exactly; None marks a batch that no player command started.
	/// </summary>
	public enum CommandType
	{
		None = 0,
		Examine,
		Use,
		Take,
		Hit,
		Speak,
		Open,
		Close,
		Go,
		Eat,
		Equip,
		Unequip
	}
}
