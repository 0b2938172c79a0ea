/*
 * Pairs SceneManager's static definition for this ID with the saved record, restores the saved
 * state at start, and reports load and unload to SceneManager. Changing state swaps the scene's
 * share of room lighting, sets its audio, updates the back button and writes the new state ID into
 * the save data. Each turn, it queues the current state's OnTurn action through the event system.
 */
using System.Collections.Generic;
using System.Linq;
using WELRENIX.GameData.Serializables;
using WELRENIX.Save;
using WELRENIX.EventSystem;
using WELRENIX.Input;
using WELRENIX.Sound;
using WELRENIX.GUI;

namespace WELRENIX.Main
{
    public class WelrenixScene : WelrenixBase, ICanHasState
    {
        public string ID;

        private List<WelrenixItem> m_sceneItems;
        private SceneState m_currentState;
        private SceneGraphicHandler m_graphicHandler;

        public GameData.Serializables.Scene StaticData { get; protected set; }
        public SceneData SavedData { get; protected set; }

        public SceneState CurrentState
        {
            get { return m_currentState; }
            protected set
            {
                // Null is ignored and the state stays as it was. A non-null value writes to
                // SavedData, which must then exist.
                if (value != null)
                {
                    SavedData.StateID = value.ID;
                    m_currentState = value;
                }
            }
        }

        protected override void DoAwake()
        {
            StaticData = SceneManager.Instance.GetScene(ID);
            SavedData = SaveSystem.Instance.GetSavedSceneData(ID);
            m_graphicHandler = GetComponentInChildren<SceneGraphicHandler>();
        }

        protected override void DoStart()
        {
            m_sceneItems = GameController.Instance.GetObjects<WelrenixItem>().ToList();

            // Without both records no state is applied and CurrentState stays null, so OnTurn then
            // does nothing.
            if (StaticData != null && SavedData != null)
            {
                ChangeState(SavedData.StateID);
            }

            SceneManager.Instance.OnSceneLoaded(this);
        }

        protected override void DoDestroy()
        {
            SceneManager.Instance.OnSceneUnloaded(this);
        }

        public virtual void OnTurn()
        {
            // A scene whose saved state was not found, or that has no saved data, has no state.
            if (StaticData != null && CurrentState != null)
            {
                EventManager.Instance.Post(new QueueActionEvent(CurrentState.OnTurn, ID, null, CommandType.None));
            }
        }

        public virtual bool ChangeState(string id)
        {
            bool found = false;
            // Throws if StaticData is null; DoStart checks this before calling, and other callers
            // must too.
            SceneState state = StaticData.States.Find(s => s.ID == id);

            if (state != null)
            {
                found = true;

                // The graphics update even when the state is unchanged, so re-entering the same
                // state still refreshes them.
                if (m_graphicHandler != null)
                {
                    m_graphicHandler.UpdateState(state.ID);
                }

                if (CurrentState == null || state.ID != CurrentState.ID)
                {
                    // The old state's light is removed before the new one is added. For example,
                    // moving from LightValue 0.3 to 0.5 applies -0.3 then +0.5, a net +0.2.
                    if (CurrentState != null)
                        LightingManager.Instance.UpdateRoomLighting(-CurrentState.LightValue, -1f);

                    CurrentState = state;
                    LightingManager.Instance.UpdateRoomLighting(CurrentState.LightValue, -1f);
                    SceneAudioManager.Instance.SetSceneAudio(CurrentState.Audio);
                    GuiManager.Instance.Post<string>(GuiMessages.UpdateBackButton, ID);
                }
            }
            else
            {
                Debugger.LogFormat(Debugger.Severity.Error, "WelrenixScene::ChangeState - Scene was told to change to state with id {0}, but it was not found.", id);
            }

            return found;
        }

        public string GetUniqueID()
        {
            return ID;
        }

        public ObjectState GetCurrentState()
        {
            return CurrentState;
        }
    }
}
