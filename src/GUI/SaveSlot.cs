using EventManager = WELRENIX.EventSystem.EventManager;
using WelrenixLabel = WELRENIX.GUI.Objects.WelrenixLabel;
using WelrenixButton = WELRENIX.GUI.Objects.WelrenixButton;
using WelrenixCheckbox = WELRENIX.GUI.Objects.WelrenixCheckbox;
using WelrenixTexture = WELRENIX.GUI.Objects.WelrenixTexture;
using SoundManager = WELRENIX.Sound.SoundManager;
using GameSave = WELRENIX.Save.GameSave;
using DeleteSaveFile = WELRENIX.GUI.Windows.Events.DeleteSaveFile;
using WelrenixLocalization = WELRENIX.Utility.WelrenixLocalization;
using WELRENIX.Main;
using System;

namespace WELRENIX.GUI
{
    /// <summary>
    /// A slot in the save game list that shows the details of a single save file.
    /// </summary>
    public class SaveSlot : WelrenixBase
    {
        #region Fields

        /// <summary>
        /// Public fields are assigned on the slot's prefab. Setup and DoDestroy dereference them
        /// without null checks.
        /// </summary>
        public WelrenixLabel TitleLabel = null;
        public WelrenixLabel DifficultyLabel = null;
        public WelrenixLabel PlayTimeLabel = null;
        public WelrenixLabel DateTime = null;
        public WelrenixCheckbox CheckBox = null;
        public WelrenixTexture Texture = null;

        /// <summary>
        /// An empty name means the slot plays no click sound.
        /// </summary>
        public string OnClickSound = string.Empty;
        public WelrenixButton DeleteButton = null;
        private Callback<SaveSlot> m_onClickHandler = null;

        public Callback<SaveSlot> DoubleClickHandler = null;

        #endregion // Fields

        #region Properties

        public GameSave SaveInfo { get; private set; }

        #endregion // Properties

        /// <summary>
        /// Called when this save slot is clicked.
        /// </summary>
        public void OnClick()
        {
            // A disabled slot ignores clicks completely: no sound, no check, no handler call.
            if (Enabled)
            {
                // Play the click sound if it exists.
                if (!string.IsNullOrEmpty(OnClickSound))
                {
                    // The clip is loaded on first click and unloaded in DoDestroy.
                    if (!SoundManager.Instance.isClipAlreadyLoaded(OnClickSound))
                        SoundManager.Instance.LoadClip(OnClickSound);
                    SoundManager.Instance.Play(OnClickSound);
                }

                // Check the whole slot's check box (for keyboard control)
                CheckBox.IsChecked = true;

                // Fires the OnClick event.
                m_onClickHandler(this);
            }
        }

        /// <summary>
        /// Sets up this save slot.
        /// </summary>
        /// <param name="info">The save file info.</param>
        public void Setup(GameSave info, Callback<SaveSlot> OnClickHandler, UnityEngine.Transform root, bool allowDeletion, string prefix = "")
        {
            // Must run before OnClick, which calls the stored click handler without a null check.
            SaveInfo = info;
            m_onClickHandler = OnClickHandler;
            CheckBox.RadioButtonRoot = root;

            // Setup the delete button
            if (!allowDeletion)
            {
                DisableDelete();
            }
            else
            {
                DeleteButton.OnClickHandler = OnDeleteClicked;
            }

            // A null info marks the empty slot used to save a new game. The thumbnail is left as
            // it is.
            if (info == null)
            {
                // This is an empty save file slot.
                TitleLabel.Text = WelrenixLocalization.Instance.GetUnkeyed("EMPTY SLOT");
                DateTime.Text = WelrenixLocalization.Instance.GetUnkeyed("Choose this slot to save the current game.");
                PlayTimeLabel.Text = string.Empty;
                DifficultyLabel.Text = string.Empty;
            }
            else
            {
                if (!string.IsNullOrEmpty(prefix))
                {
                    // E.g. prefix "Quick" and location "Cellar" give "Quick: Cellar".
                    string formattedTitle = string.Format("{0}: {1}", prefix, info.Location);
                    TitleLabel.Text = formattedTitle;
                }
                else
                {
                    TitleLabel.Text = info.Location;
                }

                // If we've loaded thumbnails then set the texture.
                if (info.Thumbnail != null)
                {
                    // Thumbnail is null when saves were listed without thumbnails. The texture
                    // then keeps whatever the slot already shows.
                    Texture.Texture = info.Thumbnail;
                }

                DateTime.Text = string.Format("{0} at {1}", info.Info.LastModified.ToShortDateString(), info.Info.LastModified.ToLongTimeString());

                // "00" pads to two digits, e.g. 1h 5m 3s over 42 turns shows "Time: 01:05:03 -
                // Turns: 42". Hours above 99 print in full.
                var hours = info.TotalPlayTime.Hours.ToString("00");
                var minutes = info.TotalPlayTime.Minutes.ToString("00");
                var seconds = info.TotalPlayTime.Seconds.ToString("00");
                var timeStr = WelrenixLocalization.Instance.GetUnkeyed("Time");
                var turnStr = WelrenixLocalization.Instance.GetUnkeyed("Turns");
                PlayTimeLabel.Text = string.Format(timeStr + ": {0}:{1}:{2} - " + turnStr + ": {3}",
                    hours, minutes, seconds, info.Turns);

                // Stored difficulty values are mapped to display names. Any other value leaves the
                // label as it was.
                switch (info.Difficulty)
                {
                    case "Casual":
                        DifficultyLabel.Text = WelrenixLocalization.Instance.GetUnkeyed("Normal");
                        break;
                    case "Easy":
                        DifficultyLabel.Text = WelrenixLocalization.Instance.GetUnkeyed("Apprentice");
                        break;
                    case "Medium":
                        DifficultyLabel.Text = WelrenixLocalization.Instance.GetUnkeyed("Journeyman");
                        break;
                    case "Hard":
                        DifficultyLabel.Text = WelrenixLocalization.Instance.GetUnkeyed("Master");
                        break;
                }
            }
        }

        /// <summary>
        /// Called when an attempt to delete this save file has been made. A confirmation
        /// dialog operation is fired off.
        /// </summary>
        /// <param name="btn"></param>
        private void OnDeleteClicked(WelrenixButton btn)
        {
            // The slot deletes nothing itself. Deletion only happens through the event posted from
            // OnDeleteSaveFileConfirmed.
            DialogController.Instance.ShowMessageDialog(
                WelrenixLocalization.Instance.GetUnkeyed("DELETE GAME"),
                WelrenixLocalization.Instance.GetUnkeyed("This saved game will be permanently deleted. Do you wish to continue?"),
                "yesno",
                null,
                OnDeleteSaveFileConfirmed,
                WelrenixLocalization.Instance.GetUnkeyed("NO"),
                WelrenixLocalization.Instance.GetUnkeyed("YES"),
                true, true, false);
        }

        /// <summary>
        /// Called when this save slot is double clicked. Fires off the save slot's
        /// DoubleClickHandler.
        /// </summary>
        private void OnDoubleClick()
        {
            // The double-click handler is optional.
            if (DoubleClickHandler != null)
                DoubleClickHandler(this);
        }

        /// <summary>
        /// Called when the dialog confirming the deleting of the save file has
        /// been confirmed.
        /// </summary>
        private void OnDeleteSaveFileConfirmed()
        {
            // Fire off the event to delete the save file
            EventManager.Instance.Post(new DeleteSaveFile(SaveInfo));
        }

        /// <summary>
        /// Destroys any managed and unmanaged resources.
        /// </summary>
        protected override void DoDestroy()
        {
            base.DoDestroy();
            TitleLabel = null;
            DifficultyLabel = null;
            PlayTimeLabel = null;
            DateTime = null;
            CheckBox = null;
            Texture = null;
            // Must come before DeleteButton is nulled, so the button no longer calls back into
            // this slot.
            DeleteButton.OnClickHandler = null;
            DeleteButton = null;
            m_onClickHandler = null;
            SaveInfo = null;

            // Matches the lazy load in OnClick.
            if (SoundManager.Instance.isClipAlreadyLoaded(OnClickSound))
                SoundManager.Instance.UnloadClip(OnClickSound);
        }

        public void DisableDelete()
        {
            // Hides the delete button rather than greying it out.
            DeleteButton.gameObject.SetActive(false);
        }
    }
}
