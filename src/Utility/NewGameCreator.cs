/*
 * Starts a new game in two event-driven stages. CreateGame stores the chosen settings, begins a
 * transition and announces the start; when the transition reports ready, the handler loads the
 * difficulty's item, global state and scene data, builds a fresh save from them and posts
 * EventNewGameStarted. Separately, whenever the save system reports it is initialized, the
 * function, item, room and hint collections for the saved difficulty are loaded and handed to
 * their managers.
 */
using WELRENIX.EventSystem;
using WELRENIX.GameData;
using WELRENIX.GameData.Serializables;
using WELRENIX.GUI.Windows;
using WELRENIX.Main;
using WELRENIX.Save;
using WELRENIX.TransitionSystem;
using UnityEngine;

namespace WELRENIX.Utility
{
    public class NewGameCreator : WelrenixBase, INewGameCreator
    {
        private NewGameData m_data = null;

        public void CreateGame(NewGameData data)
        {
            // Kept until OnTransitionReady consumes and clears it; a second CreateGame before then
            // overwrites it.
            m_data = data;
            // Subscribing before starting the transition puts the handler in place however soon
            // the transition reports ready.
            EventManager.Instance.Subscribe<TransitionReadyEvent>(OnTransitionReady);
            TransitionManager.Instance.StartTransition(null, null);
            EventManager.Instance.PostImmediately(new NewGameStarting(m_data.Difficulty, m_data.TutorialMode, m_data.IronManMode));
        }

        private T LoadData<T>(string subFolder, string xmlFile) where T : class, IContainer
        {
            // The difficulty doubles as the resource subfolder; a null or empty one loads from the
            // top-level path instead.
            if (!string.IsNullOrEmpty(subFolder))
            {
                return GameDataLoader.LoadDataFromResources<T>(subFolder, xmlFile);
            }
            else
            {
                return GameDataLoader.LoadDataFromResources<T>(xmlFile);
            }
        }

        // Create a new save file
        private void OnTransitionReady(TransitionReadyEvent theEvent)
        {
            // Unsubscribes first so the handler runs once per CreateGame.
            EventManager.Instance.Unsubscribe<TransitionReadyEvent>(OnTransitionReady);

            // Load item instances
            ItemInstanceContainer itemInstances = LoadData<ItemInstanceContainer>(m_data.Difficulty, "ItemInstances");

            // Load global states
            GlobalStateContainer globalStates = LoadData<GlobalStateContainer>(m_data.Difficulty, "GlobalStates");

            // Load scene data
            SceneDataContainer sceneData = LoadData<SceneDataContainer>(m_data.Difficulty, "SceneData");

            // Create a new set of data
            var persistedData = new PersistedData();
            persistedData.IronManMode = m_data.IronManMode;
            persistedData.Difficulty = m_data.Difficulty;
            persistedData.Initialize(itemInstances.ItemInstances, globalStates.GlobalStates, sceneData.SavedSceneData, false);
            // The tutorial and ironman states below are looked up in this save, so they must be
            // set after this call.
            SaveSystem.Instance.Initialize(persistedData);

            // Update states affected by this save file
            GlobalState tutorialMode = SaveSystem.Instance.GetGlobalState("SG_tutorial_active");
            // Stored as lower-case text, so a true setting becomes "true"; a state missing from
            // the loaded data is skipped.
            if (tutorialMode != null) tutorialMode.Value = m_data.TutorialMode.ToString().ToLower();

            GlobalState ironmanMode = SaveSystem.Instance.GetGlobalState("SG_ironman_mode");
            if (ironmanMode != null) ironmanMode.Value = m_data.IronManMode.ToString().ToLower();

            // Cleanup
            m_data = null;

            // Let the GUI know a new game has started
            EventManager.Instance.Post(new EventNewGameStarted());
        }

        // Initialize the game world
        private void OnSaveSystemInitialized(SaveSystemInitialized theEvent)
        {
            Debugger.Log("Initializing fuction, item, room, and hint collections");

            // Load the objects
            ScriptFunctionContainer functionCollection = LoadData<ScriptFunctionContainer>(SaveSystem.Instance.Data.Difficulty, "FunctionCollection");
            ItemContainer itemCollection = LoadData<ItemContainer>(SaveSystem.Instance.Data.Difficulty, "ItemCollection");
            SceneContainer roomCollection = LoadData<SceneContainer>(SaveSystem.Instance.Data.Difficulty, "RoomCollection");
            HintContainer hintCollection = LoadData<HintContainer>(SaveSystem.Instance.Data.Difficulty, "HintCollection");

            // Pass them off to the respective Manager
            ScriptFunctionManager.Instance.Initialize(functionCollection);
            ItemManager.Instance.Initialize(itemCollection);
            SceneManager.Instance.Initialize(roomCollection);
            HintManager.Instance.Initialize(hintCollection);
        }

        protected override void DoAwake()
        {
            // Held for the object's whole lifetime, unlike the one-off transition subscription.
            EventManager.Instance.Subscribe<SaveSystemInitialized>(OnSaveSystemInitialized);
        }

        protected override void DoDestroy()
        {
            EventManager.Instance.Unsubscribe<SaveSystemInitialized>(OnSaveSystemInitialized);
        }
    }
}
