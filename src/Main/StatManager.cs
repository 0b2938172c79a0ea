/*
 * Keeps the game's persistent stats, achievements and checklist progress in one StatData object,
 * along with the checklist and tip definitions read from game data. LoadStats must run before
 * Initialize, because Initialize merges default stats into the loaded StatData and would fail on a
 * null one. Each change to a known stat, an achievement or checklist progress is written out at
 * once through the save adapter obtained from GameController. Interactions reach checklists
 * through UpdateAutomaticChecklists, which picks the item name, matches checklists by command and
 * returns the actions to run for each newly checked entry.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using WELRENIX.EventSystem;
using WELRENIX.Save;
using WELRENIX.Input;
using WELRENIX.GameData;
using WELRENIX.GameData.Serializables;

using WELRENIX.ThirdPartyInterfaces;

using Action=WELRENIX.GameData.Serializables.Action;
using WELRENIX.GUI;

namespace WELRENIX.Main
{
	public sealed class StatManager
	{
		public static StatManager Instance
		{
			get
			{
				return m_instance;
			}
		}

		/// <summary>
		/// Precondition: m_statData must already exist through LoadStats or ResetStats, or the stat
		/// merge below throws on null.
		/// </summary>
		public void Initialize(ChecklistContainer checklists, GameStatContainer gameStats, TipContainer tips)
		{
			// Dictionary.Add throws on a repeated ID, so a second call, or two checklists sharing
			// one ID, fails here.
			foreach(Checklist current in checklists.Checklists)
				Checklists.Add (current.ID, current);

			foreach(GameStat data in gameStats.GameStats)
			{
				// Stats already in the loaded data keep their saved values, and only IDs the save
				// lacks get the default entry; example: saved Deaths=5 and default Deaths=0 leaves
				// 5.
				if(!m_statData.GameStats.ContainsKey (data.ID))
					m_statData.GameStats.Add(data.ID, data);
			}

			foreach(TipData tip in tips.Tips)
			{
				Debugger.LogFormat(Debugger.Severity.Normal, "Tip {0} added.", tip.ID);
				// Same duplicate-ID rule as the checklists: a repeated tip ID throws.
				Tips.Add(tip.ID, tip);
			}
		}

		public void LoadStats()
		{
			Debugger.Log(Debugger.Severity.Normal, "Loading saved stats.");
			ISaveAdapter saveAdapter = GameController.Instance.GetObject<ISaveAdapter>();
			// Replaces whatever data was held, including stats merged by an earlier Initialize.
			m_statData = saveAdapter.LoadStats(m_statDataFile.FullPath);

			// When the adapter returns null, start from an empty StatData instead.
			if(m_statData == null)
			{
				Debugger.Log(Debugger.Severity.Normal, "Could not load game stats from file. Initializing stats from default.");
				m_statData = new StatData();
			}

			// Build info is always taken from GameBuildInfo.xml one directory up, overriding any
			// value that came from the save.
			m_statData.GameBuildInfo = GameDataLoader.LoadDataFromFile<BuildInfo>("../", "GameBuildInfo.xml");
		}

		public bool SaveStats()
		{
			ISaveAdapter saveAdapter = GameController.Instance.GetObject<ISaveAdapter>();
			// Returns the adapter's result; the callers in this class ignore it.
			return saveAdapter.SaveStats(m_statDataFile.FullPath, m_statData);
		}

		private StatManager()
		{
			// The file path is fixed when the singleton is built, so SaveManager's SavePath must
			// be set by then.
			m_statDataFile = new FileData();
			m_statDataFile.FileName = "stats";
			m_statDataFile.Directory = SaveManager.Instance.SavePath;
		}

		public void ResetStats()
		{
			// The fresh StatData is saved at once so the file matches memory.
			m_statData = new StatData();
			SaveStats();
		}

		public BuildInfo GetBuildInfo()
		{
			BuildInfo retVal = null;
			// Hands out a new BuildInfo built from the stored one rather than the stored instance,
			// or null when nothing is loaded.
			if(m_statData != null && m_statData.GameBuildInfo != null)
				retVal = new BuildInfo(m_statData.GameBuildInfo);
			return retVal;
		}

		public GameStat GetStat(string statId)
		{
			GameStat retVal = null;
			if(m_statData != null && m_statData.GameStats.ContainsKey(statId))
				retVal = m_statData.GameStats[statId];
			return retVal;
		}

		public int GetStatValue(string statId)
		{
			// 0 is returned for a real zero, for an unknown ID and for unloaded data alike; only
			// the warning log tells them apart.
			int retVal = 0;

			if(m_statData != null)
			{
				if(m_statData.GameStats.ContainsKey(statId))
					retVal = m_statData.GameStats[statId].Value;
				else
					Debugger.LogFormat(Debugger.Severity.Warning, "No Stat with id {0} found.", statId);
			}
			else
			{
				Debugger.LogFormat(Debugger.Severity.Warning, "StatManager::GetStatValue - StatManager not initialized, could not retrieve stat value.");
			}

			return retVal;
		}

		public List<GlobalState> GetAwardedAchievements()
		{
			// Every recorded entry, awarded or cleared, comes back as a new GlobalState, so
			// callers must check its Value for "true".
			List<GlobalState> retVal = new List<GlobalState>();
			if(m_statData != null)
			{
				foreach(GlobalState current in m_statData.Achievements.Values)
				{
					retVal.Add(new GlobalState(current));
				}
			}

			return retVal;
		}

		public List<GameStat> GetGameStats()
		{
			// The list is new, but it holds the stored GameStat objects, so changing one alters
			// the live data without a save.
			List<GameStat> retVal = new List<GameStat>();
			if(m_statData != null)
			{
				retVal.AddRange(m_statData.GameStats.Values);
			}

			return retVal;
		}

		public List<GameStat> GetGlobalGameStats()
		{
			List<GameStat> retVal = new List<GameStat>();
			if(m_statData != null)
			{
				foreach(GameStat current in m_statData.GameStats.Values)
				{
					if(current.Global)
						retVal.Add(current);
				}
			}

			return retVal;
		}

		/// <summary>
		/// Achievement values are the strings "true" and "false". This saves on every call and
		/// returns false only when no stat data is loaded.
		/// </summary>
		public bool AwardAchievement(string achievementID)
		{
			if(m_statData != null)
			{
				if(m_statData.Achievements.ContainsKey(achievementID))
					m_statData.Achievements[achievementID].Value = "true";
				else
				{
					GlobalState achievement = new GlobalState(achievementID, "true");
					m_statData.Achievements.Add(achievementID, achievement);
				}
				SaveStats();
			}
			else
			{
				Debugger.LogFormat(Debugger.Severity.Warning, "StatManager::AwardAchievement - StatManager not initialized, could not award achievement.");
			}

			return m_statData != null;
		}

		public string GetAchievementStatus(string achievementID)
		{
			// Null means the achievement was never recorded; otherwise this is the stored string
			// as written by this class.
			string retVal = null;
			if(m_statData != null)
			{
				if(m_statData.Achievements.ContainsKey(achievementID))
				{
					retVal = m_statData.Achievements[achievementID].Value;
				}
			}

			return retVal;
		}

		public void ClearAchievement(string achievementID)
		{
			if(m_statData != null)
			{
				// Unknown IDs are not added as "false", yet the save still runs.
				if(m_statData.Achievements.ContainsKey(achievementID))
					m_statData.Achievements[achievementID].Value = "false";
				SaveStats();
			}
			else
			{
				Debugger.LogFormat(Debugger.Severity.Warning, "StatManager::ClearAchievements - StatManager not initialized, could not clear achievements.");
			}
		}

		public void SetStatValue(string statId, int value)
		{
			if(m_statData != null)
			{
				// Unknown IDs are ignored without a warning.
				if(m_statData.GameStats.ContainsKey(statId))
				{
					m_statData.GameStats[statId].Value = value;
					SaveStats();
                    // The stat is written first, then SetStatValue is posted with the stat ID so
                    // the GUI can refresh it.
                    GuiManager.Instance.Post(GuiMessages.SetStatValue, statId);
				}
			}
			else
			{
				Debugger.LogFormat(Debugger.Severity.Warning, "StatManager::SetStatValue - StatManager not initialized, could not set stat value.");
			}
		}

		public void AddStatValue(string statId, int value)
		{
			if(m_statData != null)
			{
				if(m_statData.GameStats.ContainsKey(statId))
				{
					// Adds to the stored value; example: 3 plus -1 gives 2. This keeps the same
					// silent skip and save-then-post order as SetStatValue.
					m_statData.GameStats[statId].Value += value;
					SaveStats();
                    GuiManager.Instance.Post(GuiMessages.SetStatValue, statId);
				}
			}
			else
			{
				Debugger.LogFormat(Debugger.Severity.Warning, "StatManager::AddStatValue - StatManager not initialized, could not add to stat value.");
			}
		}

		public TipData GetTip(string id)
		{
			// Null for unknown tip IDs.
			if(Tips.Keys.Contains(id))
				return Tips[id];

			return null;
		}

		public List<string> GetChecklistNames()
		{
			// A snapshot of the checklist IDs; later additions do not appear in it.
			return Checklists.Keys.ToList();
		}

		public Checklist GetChecklist(string checklistID)
		{
			Checklist retVal = null;
			if(Checklists.ContainsKey(checklistID))
				retVal = Checklists[checklistID];

			return retVal;
		}

        public ChecklistProgress GetChecklistProgress(string checklistID)
        {
            ChecklistProgress checklistProgress = null;
            // Returns the stored progress object itself, or null until an entry of that checklist
            // has been checked.
            if(m_statData.ChecklistsProgress.ContainsKey(checklistID))
                checklistProgress = m_statData.ChecklistsProgress[checklistID];

            return checklistProgress;
        }

		public List<Action> UpdateAutomaticChecklists(CommandType command, InteractionData interactionData)
		{
			List<Action> retVal = new List<Action>();
			// There is nothing to check without an item, or when the interaction is flipped and
			// has no secondary item.
			if(interactionData.PrimaryItem == null || (interactionData.Flipped && interactionData.SecondaryItem == null))
				return retVal;

			// Flipped interactions credit the secondary item instead of the primary one.
			string itemNameToUse = interactionData.Flipped ? interactionData.SecondaryItem : interactionData.PrimaryItem;
			GameData.Serializables.Scene scene = SceneManager.Instance.GetScene(itemNameToUse);
			ItemInstance itemInstance = ItemManager.Instance.GetInstanceData(itemNameToUse);

			foreach(Checklist current in Checklists.Values)
			{
				if(current.Command == command)
				{
					// The item entry uses the name itself and the scene entry uses the scene's ID.
					// Each newly checked entry adds the checklist's actions again.
					if(itemInstance != null)
						retVal.AddRange(CheckEntryOffList(current, itemNameToUse, interactionData));

					if(scene != null)
						retVal.AddRange(CheckEntryOffList(current, scene.ID, interactionData));
				}
			}

			return retVal;
		}

		/// <summary>
		/// Public lookup by ID; an unknown checklist logs a warning and yields no actions.
		/// </summary>
		public List<Action> CheckEntryOffList(string checklistID, string entry, InteractionData interactionData)
		{
			List<Action> retVal = new List<Action>();

			Checklist checklist = GetChecklist(checklistID);
			if(checklist != null)
			{
				retVal.AddRange(CheckEntryOffList(checklist, entry, interactionData));
			}
			else
			{
				Debugger.LogFormat(Debugger.Severity.Warning, "Checklist with name {0} not found.", checklistID);
			}

			return retVal;
		}

		/// <summary>
		/// Entries not on the list are ignored. Progress is created on the first hit, and each
		/// entry counts only once. Only a newly checked entry returns the checklist's
		/// OnEntryChecked actions and triggers a save.
		/// </summary>
		private List<Action> CheckEntryOffList(Checklist checklist, string entry, InteractionData interactionData)
		{
			List<Action> retVal = new List<Action>();

			bool checklistContainsEntry = checklist.Entries.Contains(entry);
			if(checklistContainsEntry)
			{
				bool checklistAlreadyStarted = m_statData.ChecklistsProgress.ContainsKey(checklist.ID);
				if(!checklistAlreadyStarted)
					m_statData.ChecklistsProgress.Add(checklist.ID, new ChecklistProgress());

				ChecklistProgress checklistProgress = m_statData.ChecklistsProgress[checklist.ID];
				if(!checklistProgress.CheckedEntries.Contains(entry))
				{
					checklistProgress.CheckedEntries.Add(entry);
					// Kept sorted so the saved progress lists entries in order, no matter when
					// they were found.
					checklistProgress.CheckedEntries.Sort();
					retVal.AddRange(checklist.OnEntryChecked.Actions);
					SaveStats();
					Debugger.LogFormat(Debugger.Severity.Normal, "Entry {0} found and checked off Checklist {1}", entry, checklist.ID);
				}
			}

			return retVal;
		}

		/// <summary>
		/// Built eagerly by the static initializer, so the private constructor runs once.
		/// </summary>
		private static readonly StatManager m_instance = new StatManager();

		private StatData m_statData;
		private FileData m_statDataFile;
		private Dictionary<string, Checklist> Checklists = new Dictionary<string, Checklist>();
		private Dictionary<string, TipData> Tips = new Dictionary<string, TipData>();
	}
}
