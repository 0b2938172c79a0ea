using WELRENIX.Save;

namespace WELRENIX.Main
{
	/// <summary>
	/// Starts a new game from the choices made in the new game dialog.
	/// </summary>
	public interface INewGameCreator
	{
		void CreateGame(NewGameData data);
	}
}
