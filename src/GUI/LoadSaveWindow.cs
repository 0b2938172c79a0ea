/*
 * Lets the player pick a save file to overwrite, load or delete, or pick an empty slot to save a
 * new game. SwitchMode stores the mode, sets the title and the visible buttons, then FillSlots
 * rebuilds the SaveSlot list from SaveManager. Each slot reports its selection through Select, the
 * one place that sets m_selected and enables or disables the Save and Load buttons. The buttons
 * and a double click lead to OnSaveClicked or OnLoadClicked, and both hide the window. A
 * DeleteSaveFile event deletes the file and rebuilds the list.
 */
using System.Collections.Generic;
using UnityEngine;
using WELRENIX.EventSystem;
using WELRENIX.GUI.Objects;
using WELRENIX.GUI.Windows.Events;
using WELRENIX.Main;
using WELRENIX.Save;
using WELRENIX.Scene.Handlers;
using WELRENIX.Utility;

namespace WELRENIX.GUI
{
    /// <summary>
    /// Lists the save files as SaveSlots to save into, load from or delete. In the save modes an
    /// empty slot first in the list saves a new game. A double click runs the slot's action.
    /// </summary>
    public class LoadSaveWindow : DialogBase
    {
        /// <summary>
        /// saveOnly hides the Load button, loadOnly hides the Save button, and save shows both.
        /// </summary>
        public enum DisplayMode
        {
            saveOnly,
            loadOnly,
            save
        }

        public WelrenixLabel Title = null;
        public GameObject SaveSlotPrefab = null;

        /// <summary>
        /// Parent of the slots; the slots form one radio set under it.
        /// </summary>
        public GameObject SlotContainer = null;
        public WelrenixButton SaveButton = null;
        public WelrenixButton LoadButton = null;
        public WelrenixButton CancelButton = null;

        /// <summary>
        /// Read by FillSlots and OnSlotDoubleClicked; it stays loadOnly until SwitchMode is called.
        /// </summary>
        private DisplayMode m_mode = DisplayMode.loadOnly;
        /// <summary>
        /// The live slots in display order, kept so FillSlots can destroy them before rebuilding.
        /// </summary>
        private List<SaveSlot> m_slots = new List<SaveSlot>();
        private SaveSlot m_selected = null;

        protected override void DoAwake()
        {
            base.DoAwake();

            SaveButton.OnClickHandler = OnSaveClicked;
            LoadButton.OnClickHandler = OnLoadClicked;
            CancelButton.OnClickHandler = OnCancelClicked;

            // The handler is subscribed here and removed in DoDestroy, so deletes are heard for
            // the window's whole life, whether it is shown or hidden.
            EventManager.Instance.Subscribe<DeleteSaveFile>(OnDeleteSaveFile);
        }

        protected override void DoDestroy()
        {
            base.DoDestroy();
            EventManager.Instance.Unsubscribe<DeleteSaveFile>(OnDeleteSaveFile);
        }

        public void SwitchMode(DisplayMode mode)
        {
            m_mode = mode;

            switch (m_mode)
            {
                case DisplayMode.saveOnly:
                    Title.Text = WelrenixLocalization.Instance.GetUnkeyed("SAVE GAME");
                    break;
                case DisplayMode.loadOnly:
                    Title.Text = WelrenixLocalization.Instance.GetUnkeyed("LOAD GAME");
                    break;
                default:
                    Title.Text = WelrenixLocalization.Instance.GetUnkeyed("SAVE OR LOAD GAME");
                    break;
            }

            SaveButton.gameObject.SetActive(m_mode != DisplayMode.loadOnly);
            LoadButton.gameObject.SetActive(m_mode != DisplayMode.saveOnly);

            // FillSlots reads m_mode, so it must run after the mode is stored.
            FillSlots();
        }

        /// <summary>
        /// Rebuilds the slot list from the save files, newest first.
        /// </summary>
        private void FillSlots()
        {
            foreach (SaveSlot slot in m_slots)
            {
                Destroy(slot.gameObject);
            }
            m_slots.Clear();
            // Clearing the selection also disables Save and Load, so no destroyed slot stays
            // selected.
            Select(null);

            // The empty slot is offered only when the mode allows saving, the save system is
            // initialized and iron man mode is off.
            bool canSave = m_mode != DisplayMode.loadOnly && SaveSystem.Instance.Initialized
                && !SaveSystem.Instance.Data.IronManMode;
            if (canSave)
                AddSlot(null);

            List<GameSave> saves = SaveManager.Instance.GetSaveFiles(true);
            // Comparing b to a sorts by LastModified in descending order.
            saves.Sort((a, b) => b.Info.LastModified.CompareTo(a.Info.LastModified));
            foreach (GameSave save in saves)
            {
                AddSlot(save);
            }
        }

        private void AddSlot(GameSave save)
        {
            GameObject slotObject = GuiManager.Instance.GuiInterface.AddChild(SlotContainer, SaveSlotPrefab);
            // Named by place in the list, the empty slot apart: "EmptySlot", "Slot1", "Slot2"...
            int savedSlots = m_slots.FindAll(s => s.SaveInfo != null).Count;
            slotObject.name = save == null ? "EmptySlot" : "Slot" + (savedSlots + 1);
            SaveSlot slot = slotObject.GetComponent<SaveSlot>();
            // Only the save with ID "Autosave" gets a prefix; every other slot gets an empty one.
            string prefix = (save != null && save.ID == "Autosave") ? WelrenixLocalization.Instance.GetUnkeyed("Autosave") : "";

            // Select is handed to the slot as its selection callback, so choosing a slot updates
            // m_selected and the buttons.
            slot.Setup(save, Select, SlotContainer.transform, save != null, prefix);
            slot.DoubleClickHandler = OnSlotDoubleClicked;
            m_slots.Add(slot);
        }

        private void Select(SaveSlot slot)
        {
            m_selected = slot;

            // Any selected slot, used or empty, can be saved into, but never in iron man mode or
            // before the save system is initialized; Load needs a slot that holds a save.
            bool saveAllowed = slot != null && SaveSystem.Instance.Initialized && !SaveSystem.Instance.Data.IronManMode;
            SaveButton.Mode = saveAllowed ? WelrenixButton.ButtonMode.Enabled : WelrenixButton.ButtonMode.Disabled;
            LoadButton.Mode = (slot != null && slot.SaveInfo != null) ? WelrenixButton.ButtonMode.Enabled : WelrenixButton.ButtonMode.Disabled;
        }

        private void OnSlotDoubleClicked(SaveSlot slot)
        {
            Select(slot);

            // Routes by mode: saveOnly always saves, loadOnly always loads, and save mode saves on
            // the empty slot and loads on a used one.
            if (m_mode == DisplayMode.saveOnly || (m_mode == DisplayMode.save && slot.SaveInfo == null))
                OnSaveClicked(SaveButton);
            else
                OnLoadClicked(LoadButton);
        }

        /// <summary>
        /// Saves the current game into the selected slot: the empty slot makes a new file, a used
        /// one is overwritten.
        /// </summary>
        private void OnSaveClicked(WelrenixButton btn)
        {
            // The Mode check matters for double clicks, which call this directly and skip the
            // button's own enabled check.
            if (m_selected == null || SaveButton.Mode != WelrenixButton.ButtonMode.Enabled)
                return;

            PersistedData data = SaveSystem.Instance.Data;
            GameSave saveInfo = new GameSave();
            // Reusing the slot's ID overwrites that save; the empty slot gets a fresh GUID written
            // as 32 hex digits without hyphens.
            saveInfo.ID = m_selected.SaveInfo != null ? m_selected.SaveInfo.ID : System.Guid.NewGuid().ToString("N");
            saveInfo.Player = "Default";
            saveInfo.Location = SceneManager.Instance.CurrentScene.Name;
            saveInfo.Difficulty = data.Difficulty;
            saveInfo.TotalPlayTime = data.TotalPlayTime;
            saveInfo.Turns = data.NumTurns;
            saveInfo.Info = new FileData();
            saveInfo.Info.FileName = saveInfo.ToString();
            saveInfo.Info.Extension = ".welrenix";
            saveInfo.Info.Directory = SaveManager.Instance.SavePath;

            SaveSystem.Instance.Save(saveInfo);
            Hide();
        }

        /// <summary>
        /// Loads the selected save and then its scene.
        /// </summary>
        private void OnLoadClicked(WelrenixButton btn)
        {
            if (m_selected == null || m_selected.SaveInfo == null)
                return;

            GameSave save = m_selected.SaveInfo;
            Hide();

            SaveSystem.Instance.Load(save);
            // The scene ID is read after Load, so it comes from the save just loaded.
            SceneTransitionHandler handler = new LoadSceneHandler(SaveSystem.Instance.Data.CurrentSceneID, true, true, UILoadOption.Default);
            handler.Start();
        }

        private void OnCancelClicked(WelrenixButton btn)
        {
            Hide();
        }

        private void OnDeleteSaveFile(DeleteSaveFile theEvent)
        {
            SaveManager.Instance.DeleteSave(theEvent.Save);
            // Rebuilding also clears the selection, since the deleted slot may have been the
            // selected one.
            FillSlots();
        }

        /// <summary>
        /// The buttons are disabled first, so no second click lands while the window closes.
        /// </summary>
        public override void Hide()
        {
            SaveButton.Mode = WelrenixButton.ButtonMode.Disabled;
            LoadButton.Mode = WelrenixButton.ButtonMode.Disabled;
            CancelButton.Mode = WelrenixButton.ButtonMode.Disabled;

            base.Hide();
        }
    }
}
