using WELRENIX.Save;

namespace WELRENIX.Main
{
	/// <summary>
	/// Tracks which map objects and map panels the player has discovered, in the save data, so
	/// the map shows them again after a load.
	/// </summary>
	public sealed class MapManager
	{
		public static MapManager Instance
		{
			get
			{
				return m_instance;
			}
		}

		private MapManager()
		{
		}

		public void AddMapObject(string uniqueID)
		{
			if (SaveSystem.Instance.Initialized && !SaveSystem.Instance.Data.MapObjects.Contains(uniqueID))
				SaveSystem.Instance.Data.MapObjects.Add(uniqueID);
		}

		/// <summary>
		/// False while no game is loaded.
		/// </summary>
		public bool MapObjectVisible(string uniqueID)
		{
			return SaveSystem.Instance.Initialized && SaveSystem.Instance.Data.MapObjects.Contains(uniqueID);
		}

		public void AddMapPanel(string panelID)
		{
			if (SaveSystem.Instance.Initialized && !SaveSystem.Instance.Data.MapPanels.Contains(panelID))
				SaveSystem.Instance.Data.MapPanels.Add(panelID);
		}

		public bool MapPanelVisible(string panelID)
		{
			return SaveSystem.Instance.Initialized && SaveSystem.Instance.Data.MapPanels.Contains(panelID);
		}

		private static readonly MapManager m_instance = new MapManager();
	}
}
