namespace WELRENIX.GameData.Serializables
{
	/// <summary>
	/// Marks the root class of a game data file, the only kind GameDataLoader will load.
	/// </summary>
	public interface IContainer
	{
	}
}
