namespace WELRENIX.GameData.Serializables
{
	/// <summary>
	/// One look of a transition (Retro or Normal) of a TransitionDefinition.
	/// </summary>
	public class TransitionInfo
	{
	}
}
