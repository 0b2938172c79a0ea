using WELRENIX.GameData.Serializables;

namespace WELRENIX.Main
{
	/// <summary>
	/// An object of the world (item or scene) that has a unique id and a current state.
	/// </summary>
	public interface ICanHasState
	{
		ObjectState GetCurrentState();
	}
}
