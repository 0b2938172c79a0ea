using WELRENIX;
using WELRENIX.GameData.Serializables;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace WELRENIX.Save
{
    /// <summary>
    /// Contains all game data including states of all unique items in the game
    /// and quick slot assignments, among other things.
    /// </summary>
    [Serializable]
    public class PersistedData
    {
        #region Members

        /// <summary>
        /// Keyed by UniqueID. Initialize keeps the first instance it sees for an id, so a later
        /// duplicate never replaces a stored entry.
        /// </summary>
        private Dictionary<string, ItemInstance> m_itemData;
        private Dictionary<string, GlobalState> m_globalStateData;
        private Dictionary<string, SceneData> m_savedSceneData;
        /// <summary>
        /// The constructor leaves the quick slot lists, turn counters, play time and string fields
        /// null. Only the collections it creates are non-null on a fresh instance.
        /// </summary>
        private List<string> m_quickSlotIDs;
        private List<string> m_quickSlotStates;
        private List<string> m_mapObjects;
        private List<string> m_mapPanels;
        private List<InventoryItem> m_inventoryItems;
        private List<TurnCounter> m_turnCounters;
        private int m_numTurns;
        private PlayTime m_totalPlayTime;
        private string m_currentSceneID;
        private string m_activeTorchID;
        private string m_difficulty;
        private bool m_ironManMode;
        private List<string> m_tipGroupsShown;

        #endregion // Members

        #region Properties

        /// <summary>
        /// Gets or sets the item data.
        /// </summary>
        public Dictionary<string, ItemInstance> ItemData
        {
            get { return m_itemData; }
            set { m_itemData = value; }
        }

        /// <summary>
        /// Gets or sets the state data.
        /// </summary>
        public Dictionary<string, GlobalState> GlobalStateData
        {
            get { return m_globalStateData; }
            set { m_globalStateData = value; }
        }

        /// <summary>
        /// Gets or sets the saved scene data.
        /// </summary>
        public Dictionary<string, SceneData> SavedSceneData
        {
            get { return m_savedSceneData; }
            set { m_savedSceneData = value; }
        }

        /// <summary>
        /// Gets or sets the list of quick slot IDs.
        /// </summary>
        public List<string> QuickSlotIDs
        {
            get { return m_quickSlotIDs; }
            set { m_quickSlotIDs = value; }
        }

        /// <summary>
        /// Gets or sets the list of quick slot states.
        /// </summary>
        public List<string> QuickSlotStates
        {
            get { return m_quickSlotStates; }
            set { m_quickSlotStates = value; }
        }

        /// <summary>
        /// Gets or sets the map objects contained in the options file.
        /// </summary>
        public List<string> MapObjects
        {
            get { return m_mapObjects; }
            set { m_mapObjects = value; }
        }

        /// <summary>
        /// Gets or sets the map panels contained in the options file.
        /// </summary>
        public List<string> MapPanels
        {
            get { return m_mapPanels; }
            set { m_mapPanels = value; }
        }

        /// <summary>
        /// Gets or sets the items in the player's inventory (apart from the ones that are equipped).
        /// </summary>
        public List<InventoryItem> InventoryItems
        {
            get { return m_inventoryItems; }
            set { m_inventoryItems = value; }
        }

        /// <summary>
        /// Gets or sets turn counters.
        /// </summary>
        public List<TurnCounter> TurnCounters
        {
            get { return m_turnCounters; }
            set { m_turnCounters = value; }
        }

        /// <summary>
        /// Gets or sets the number of turns that have passed.
        /// </summary>
        public int NumTurns
        {
            get { return m_numTurns; }
            set { m_numTurns = value; }
        }

        /// <summary>
        /// Gets or sets the total play time.
        /// </summary>
        public PlayTime TotalPlayTime
        {
            get { return m_totalPlayTime; }
            set { m_totalPlayTime = value; }
        }

        /// <summary>
        /// Gets or sets the current scene id.
        /// </summary>
        public string CurrentSceneID
        {
            get { return m_currentSceneID; }
            set { m_currentSceneID = value; }
        }

        /// <summary>
        /// Gets or sets the id of the active torch.
        /// </summary>
        public string ActiveTorchID
        {
            get { return m_activeTorchID; }
            set { m_activeTorchID = value; }
        }

        /// <summary>
        /// Gets or sets the difficulty level.
        /// </summary>
        public string Difficulty
        {
            get { return m_difficulty; }
            set { m_difficulty = value; }
        }

        /// <summary>
        /// Gets or sets whether iron man mode has been enabled.
        /// </summary>
        public bool IronManMode
        {
            get { return m_ironManMode; }
            set { m_ironManMode = value; }
        }

        /// <summary>
        /// Gets or sets the tip group ids indicating which tip groups have been shown.
        /// </summary>
        public List<string> TipGroupsShown
        {
            get { return m_tipGroupsShown; }
            set { m_tipGroupsShown = value; }
        }

        #endregion // Properties

        /// <summary>
        /// Creates every dictionary, plus the map, inventory and tip lists, empty so lookups and
        /// adds work before any data is merged in.
        /// </summary>
        public PersistedData()
        {
            ItemData = new Dictionary<string, ItemInstance>();
            GlobalStateData = new Dictionary<string, GlobalState>();
            SavedSceneData = new Dictionary<string, SceneData>();
            MapObjects = new List<string>();
            MapPanels = new List<string>();
            InventoryItems = new List<InventoryItem>();
            TipGroupsShown = new List<string>();
        }

        /// <summary>
        /// Initializes the persisted data.
        /// </summary>
        /// <param name="itemInstances"></param>
        /// <param name="globalStates"></param>
        /// <param name="savedSceneData"></param>
        /// <param name="update"></param>
        public void Initialize(List<ItemInstance> itemInstances, List<GlobalState> globalStates,
            List<SceneData> savedSceneData, bool update = false)
        {
            // Add the item data.
            foreach (var itemInstance in itemInstances)
            {
                // The first occurrence of an id wins. A later one with the same id is either
                // reconciled (update) or logged as a duplicate.
                if (!ItemData.ContainsKey(itemInstance.UniqueID))
                {
                    ItemData.Add(itemInstance.UniqueID, itemInstance);
                }
                else if (update)
                {
                    // In update mode only StaticID is taken from the incoming instance. The stored
                    // instance keeps all its other saved state.
                    if (ItemData[itemInstance.UniqueID].StaticID != itemInstance.StaticID)
                        ItemData[itemInstance.UniqueID].StaticID = itemInstance.StaticID;
                    continue;
                }
                else
                {
                    Debugger.LogFormat(Debugger.Severity.Warning, "A unique item with id {0} already exists. Check ItemInstances.xml for duplicates.",
                        itemInstance.UniqueID);
                }
            }

            // Add the persistent global states.
            foreach (var globalState in globalStates)
            {
                if (!GlobalStateData.ContainsKey(globalState.ID))
                {
                    GlobalStateData.Add(globalState.ID, globalState);
                }
                else if (!update)
                {
                    Debugger.LogFormat(Debugger.Severity.Warning, "A global state with id {0} already exists. Check GlobalStates.xml for duplicates.",
                        globalState.ID);
                }
            }

            // Add the saved scene data.
            foreach (var sceneData in savedSceneData)
            {
                if (!SavedSceneData.ContainsKey(sceneData.UniqueID))
                {
                    SavedSceneData.Add(sceneData.UniqueID, sceneData);
                }
                else if (!update)
                {
                    Debugger.LogFormat(Debugger.Severity.Warning, "Saved scene data with id {0} already exists. Check SceneData.xml for duplicates.",
                        sceneData.UniqueID);
                }
            }
        }

        /// <summary>
        /// Updates the global state data for the given id.
        /// </summary>
        /// <param name="id"></param>
        /// <param name="value"></param>
        public void AddOrUpdateGlobalState(string id, string value)
        {
            // A missing id gets a new GlobalState. An existing one keeps its object and has only
            // Value overwritten, so references to it see the change.
            if (!GlobalStateData.ContainsKey(id))
            {
                GlobalStateData.Add(id, new GlobalState(id, value));
            }
            else
            {
                GlobalStateData[id].Value = value;
            }

            return;
        }

        /// <summary>
        /// Performs basic sanity checks over all data.
        /// </summary>
        /// <returns></returns>
        public List<string> SanityCheck()
        {
            // Output is a header per section, then each entry's own results, then a blank line.
            // Global states are not checked.
            List<string> results = new List<string>();
            results.Add("*****ItemInstances*****");

            // Check item data
            foreach (var itemData in ItemData.Values)
                results.AddRange(itemData.SanityCheck());

            results.Add("");
            results.Add("*****SceneData*****");

            // Check scene data
            foreach (var sceneData in SavedSceneData.Values)
                results.AddRange(sceneData.SanityCheck());

            results.Add("");
            return results;
        }
    }
}
