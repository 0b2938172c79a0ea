using WELRENIX.Main;
using WELRENIX.ThirdPartyInterfaces;
using WELRENIX.Input;
using WELRENIX.EventSystem;
using WELRENIX.GameData.Serializables;
using System.Collections.Generic;

namespace WELRENIX.Save
{
    /// <summary>
    /// Manages the collection and input of persisted data.
    /// </summary>
    public class SaveSystem
    {
        /// <summary>
        /// The singleton instance.
        /// </summary>
        private static readonly SaveSystem m_instance = new SaveSystem();

        /// <summary>
        /// The persisted data the game uses.
        /// </summary>
        private PersistedData m_persistedData = null;

        /// <summary>
        /// Stat data.
        /// </summary>
        private StatData m_statData = new StatData();

        /// <summary>
        /// Whether we are currently set to auto save the game
        /// after the current action queue is completed.
        /// </summary>
        private bool m_preparedToAutoSave = false;

        /// <summary>
        /// The number of turns that have passed during the loading
        /// of this save game. If this number doesn't match PersistedData.NumTurns
        /// then saving is allowed.
        /// </summary>
        private int m_startingTurnCount = -1;

        /// <summary>
        /// Initializes a new instance of the SaveSystem class.
        /// </summary>
        private SaveSystem()
        {
        }

        /// <summary>
        /// Returns the singleton instance.
        /// </summary>
        public static SaveSystem Instance
        {
            get { return m_instance; }
        }

        /// <summary>
        /// Gets whether this save system has been initialized.
        /// </summary>
        public bool Initialized
        {
            get { return m_persistedData != null; }
        }

        /// <summary>
        /// Whether the save game is dirty. If we have had no actions performed,
        /// then there is nothing new to save.
        /// </summary>
        public bool IsSaveDirty
        {
            get
            {
                // -1 means no game is loaded. The baseline is set on Initialize and after each
                // completed Save, e.g. loaded at 40 turns, played 3, gives 43 != 40, so the game
                // is dirty.
                if (m_persistedData == null || m_startingTurnCount == -1) return false;
                return m_startingTurnCount != m_persistedData.NumTurns;
            }
        }

        /// <summary>
        /// Gets the persisted data for this save.
        /// </summary>
        public PersistedData Data
        {
            get { return m_persistedData; }
        }

        /// <summary>
        /// The number of turns that are available for this save.
        /// </summary>
        public int NumTurns
        {
            // Throws before Initialize, since there is no persisted data yet.
            get { return m_persistedData.NumTurns; }
        }

        /// <summary>
        /// Updates the turn count by the specified amount.
        /// </summary>
        /// <param name="amount"></param>
        public void UpdateTurnCount(int amount)
        {
            // A zero change posts no event. Negative amounts are applied and posted like positive
            // ones.
            if (amount == 0) return;
            m_persistedData.NumTurns += amount;
            EventManager.Instance.PostImmediately(new TurnCountChanged(m_persistedData.NumTurns, amount));
        }

        /// <summary>
        /// Initializes the save system with the data from first parameter.
        /// </summary>
        public void Initialize(PersistedData data)
        {
            m_persistedData = data;
            // The baseline for IsSaveDirty, taken from the loaded data before anything can change
            // it.
            m_startingTurnCount = m_persistedData.NumTurns;

            #region Upgrade
            // Upgrade if we've got a new value
            if (m_persistedData.TurnCounters == null)
                m_persistedData.TurnCounters = new List<TurnCounter>();
            if (m_persistedData.TotalPlayTime == null)
                m_persistedData.TotalPlayTime = new PlayTime();
            #endregion // Upgrade

            // Play time runs every frame while a game is loaded.
            Updater.Instance.RemoveDelegate(UpdatePlayTime);
            Updater.Instance.AddDelegate(UpdatePlayTime);

            // Runs after the TurnCounters upgrade, so that list is non-null by then.
            TurnManager.Instance.Initialize();
            InventoryManager.Instance.Initialize();
            EventManager.Instance.PostImmediately(new SaveSystemInitialized(m_persistedData.Difficulty));
        }

        /// <summary>
        /// Adds the frame's time to the play time of the loaded game.
        /// </summary>
        private void UpdatePlayTime()
        {
            if (m_persistedData != null)
                m_persistedData.TotalPlayTime.Update(UnityEngine.Time.deltaTime);
        }

        /// <summary>
        /// Clears any save game data.
        /// </summary>
        public void Clear()
        {
            // The pending autosave is cancelled first, so a queue completing after unload cannot
            // try to save with null Data.
            UnprepareToAutosave();
            m_startingTurnCount = -1;
            m_persistedData = null;
            EventManager.Instance.PostImmediately(new GameUnloading());
        }

        /// <summary>
        /// Saves the game.
        /// </summary>
        public void Save(GameSave saveInfo)
        {
            // Any pending autosave is dropped. A later autosave needs PrepareToAutosave again.
            UnprepareToAutosave();

            // Iron man mode cannot save
            if (Data.IronManMode)
            {
                // Returns before the adapter, so the baseline is not reset, IsSaveDirty stays true
                // and no GameSaved is posted.
                Debugger.LogFormat(Debugger.Severity.Warning,
                   "Attempt to save during iron man mode REJECTED! NOT IN MY HOUSE!");
                return;
            }

            ISaveAdapter saveAdapter = GameController.Instance.GetObject<ISaveAdapter>();
            saveAdapter.SaveGame(saveInfo, Data);

            // Reset the starting turn count so we intuit that this save
            // data is no longer dirty.
            m_startingTurnCount = Data.NumTurns;
            EventManager.Instance.Post(new GameSaved());
        }

        /// <summary>
        /// Loads a game file.
        /// </summary>
        /// <param name="saveInfo">The save file metadata.</param>
        /// <remarks>Will call Initialize with the loaded persisted data, overwritting current data.</remarks>
        public void Load(GameSave saveInfo)
        {
            UnprepareToAutosave();
            ISaveAdapter saveAdapter = GameController.Instance.GetObject<ISaveAdapter>();
            // The loaded data replaces the current data wholesale through Initialize, which also
            // resets the dirty baseline.
            PersistedData data = saveAdapter.LoadGame(saveInfo);
            Initialize(data);
            EventManager.Instance.Post(new GameLoaded());
        }

        /// <summary>
        /// Prepares to auto save the game based on the last action queue completed.
        /// </summary>
        public void PrepareToAutosave()
        {
            // The autosave fires once, on the next completed action queue, because
            // OnActionQueueCompleted unsubscribes first.
            m_preparedToAutoSave = true;
            EventManager.Instance.Subscribe<ActionQueueCompletedEvent>(OnActionQueueCompleted);
        }

        /// <summary>
        /// Unsubscribes from a pending auto save.
        /// </summary>
        public void UnprepareToAutosave()
        {
            // The flag ensures Unsubscribe only follows a matching Subscribe.
            if (m_preparedToAutoSave)
            {
                m_preparedToAutoSave = false;
                EventManager.Instance.Unsubscribe<ActionQueueCompletedEvent>(OnActionQueueCompleted);
            }
        }

        /// <summary>
        /// Called whenever the previously queued action list has been completed.
        /// </summary>
        public void OnActionQueueCompleted(ActionQueueCompletedEvent e)
        {
            UnprepareToAutosave();

            // Iron man mode cannot save
            if (Data.IronManMode)
            {
                Debugger.LogFormat(Debugger.Severity.Warning,
                   "Attempt to autosave during iron man mode REJECTED! NOT IN MY HOUSE!");
                return;
            }

            // Issue the appropriate save command
            GameSave saveInfo = new GameSave();
            // The fixed id means every autosave targets the same save entry.
            saveInfo.ID = "Autosave";
            saveInfo.Player = "Default";
            // Uses the scene that is current when the action queue completes.
            saveInfo.Location = SceneManager.Instance.CurrentScene.Name;
            saveInfo.Difficulty = Data.Difficulty;
            saveInfo.TotalPlayTime = Data.TotalPlayTime;
            saveInfo.Turns = Data.NumTurns;
            saveInfo.Info = new FileData();
            saveInfo.Info.FileName = saveInfo.ToString();
            saveInfo.Info.Extension = ".welrenix";
            saveInfo.Info.Directory = SaveManager.Instance.SavePath;
            Save(saveInfo);
        }

        /// <summary>
        /// Returns whether or not a given unique id exists in our saved data.
        /// </summary>
        /// <param name="uniqueID"></param>
        /// <returns></returns>
        public bool HasItem(string uniqueID)
        {
            // False before Initialize and for null or empty ids.
            if (!string.IsNullOrEmpty(uniqueID) && Initialized)
            {
                return m_persistedData.ItemData.ContainsKey(uniqueID);
            }
            return false;
        }

        /// <summary>
        /// Gets the saved data for a given item instance id.
        /// </summary>
        /// <param name="uniqueID"></param>
        /// <returns></returns>
        public ItemInstance GetSavedItemData(string uniqueID)
        {
            // Null when not initialized or when the id is unknown.
            if (Initialized && m_persistedData.ItemData.ContainsKey(uniqueID))
            {
                return m_persistedData.ItemData[uniqueID];
            }
            return null;
        }

        /// <summary>
        /// Returns whether or not a given global state id exists in our saved data.
        /// </summary>
        /// <param name="globalStateID"></param>
        /// <returns></returns>
        public bool HasGlobalState(string globalStateID)
        {
            if (!string.IsNullOrEmpty(globalStateID) && Initialized)
            {
                return m_persistedData.GlobalStateData.ContainsKey(globalStateID);
            }
            return false;
        }

        /// <summary>
        /// Gets the global state data for the given state id.
        /// </summary>
        /// <param name="globalStateID"></param>
        /// <returns></returns>
        public GlobalState GetGlobalState(string globalStateID)
        {
            if (Initialized && m_persistedData.GlobalStateData.ContainsKey(globalStateID))
            {
                return m_persistedData.GlobalStateData[globalStateID];
            }

            // A missing state is logged as an error and returned as null.
            Debugger.LogFormat(Debugger.Severity.Error, "No GlobalState with id {0} found.", globalStateID);
            return null;
        }

        /// <summary>
        /// Returns whether or not a given unique id exists in our saved data.
        /// </summary>
        /// <param name="uniqueID"></param>
        /// <returns></returns>
        public bool HasSceneData(string uniqueID)
        {
            if (!string.IsNullOrEmpty(uniqueID) && Initialized)
            {
                return m_persistedData.SavedSceneData.ContainsKey(uniqueID);
            }
            return false;
        }

        /// <summary>
        /// Gets the saved data for a scene.
        /// </summary>
        /// <param name="uniqueID"></param>
        /// <returns></returns>
        public SceneData GetSavedSceneData(string uniqueID)
        {
            SceneData data = null;
            // A miss on a non-empty id creates and stores a default entry with state "default", so
            // later calls return that same object. An empty id on a miss, or no loaded game,
            // returns null.
            if (Initialized && m_persistedData.SavedSceneData.ContainsKey(uniqueID))
            {
                data = m_persistedData.SavedSceneData[uniqueID];
            }
            else if (Initialized && uniqueID != string.Empty)
            {
                data = new SceneData();
                data.UniqueID = uniqueID;
                data.StateID = "default";
                m_persistedData.SavedSceneData.Add(uniqueID, data);
            }
            return data;
        }

        /// <summary>
        /// Marks the given group as shown in the save game.
        /// </summary>
        /// <param name="group"></param>
        public void MarkTipGroupShown(string group)
        {
            // Keeps TipGroupsShown free of duplicates.
            if (!GetTipGroupShown(group))
            {
                m_persistedData.TipGroupsShown.Add(group);
            }
        }

        /// <summary>
        /// Returns whether or not we've shown the given tip group.
        /// </summary>
        /// <param name="group"></param>
        /// <returns></returns>
        public bool GetTipGroupShown(string group)
        {
            // Before Initialize every group reports as not shown.
            return m_persistedData != null && m_persistedData.TipGroupsShown.Contains(group);
        }

        /// <summary>
        /// Resets the tip group data.
        /// </summary>
        public void ResetTipGroups()
        {
            if(m_persistedData != null)
                m_persistedData.TipGroupsShown.Clear();
        }
    }
}
