using UnityEngine;
using WELRENIX.GameData;
using WELRENIX.GameData.Serializables;
using WELRENIX.Input;
using WELRENIX.Main;
using WELRENIX.Settings;
using WELRENIX.Settings.Serializables;

namespace WELRENIX.Utility
{
	/// <summary>
	/// Loads at start what the rest of the game reads: the settings, the stats, the default messages
	/// and the key bindings. It must wake after the save adapter and the keyboard handler.
	/// </summary>
	public class GameStartup : MonoBehaviour
	{
		void Awake()
		{
			SettingsManager.Instance.Initialize(GameDataLoader.LoadDataFromResources<SettingsContainer>("Settings"));
			StatManager.Instance.LoadStats();
			StatManager.Instance.Initialize(GameDataLoader.LoadDataFromResources<ChecklistContainer>("Checklists"), GameDataLoader.LoadDataFromResources<GameStatContainer>("GameStats"), GameDataLoader.LoadDataFromResources<TipContainer>("Tips"));
			DefaultStringGenerator.Instance.Initialize(GameDataLoader.LoadDataFromResources<MessageContainer>("Messages"));
			KeyConfig.Instance.Initialize();
		}
	}
}
