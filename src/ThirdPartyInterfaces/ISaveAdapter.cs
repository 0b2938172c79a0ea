using WELRENIX.Save;

namespace WELRENIX.ThirdPartyInterfaces
{
	/// <summary>
	/// The storage back-end for saved games and the stats file. The adapter in use is the first
	/// one registered with GameController.
	/// </summary>
	public interface ISaveAdapter
	{
		/// <summary>
		/// Writes the game to the file info describes; false when it could not be written.
		/// </summary>
		bool SaveGame(GameSave info, PersistedData data);

		/// <summary>
		/// Reads the game from the file info describes; null when it could not be read.
		/// </summary>
		PersistedData LoadGame(GameSave info);

		/// <summary>
		/// Reads the stats file; null when it is missing or unreadable.
		/// </summary>
		StatData LoadStats(string fullPath);

		/// <summary>
		/// Writes the stats file; false when it could not be written.
		/// </summary>
		bool SaveStats(string fullPath, StatData data);
	}
}
