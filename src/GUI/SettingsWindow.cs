using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using WELRENIX.GUI.Objects;
using WELRENIX.Utility;
using WELRENIX.Sound;
using WELRENIX.Settings;
using WELRENIX;
using WELRENIX.Input;
using WELRENIX.Settings.Serializables;
using WELRENIX.Save;

namespace WELRENIX.GUI
{
    /// <summary>
    /// Settings Window Object
    /// </summary>
    public class SettingsWindow : FadingWindow
    {
        /// <summary>
        /// The music sound clip
        /// </summary>
        private ISoundClip m_music;

        /// <summary>
        /// The sfx sound clip
        /// </summary>
        private ISoundClip m_sfx;

        /// <summary>
        /// The cinematics sound clip
        /// </summary>
        private ISoundClip m_cinematics;

        /// <summary>
        /// The Retro Audio RBC
        /// </summary>
        public WelrenixCheckbox RetroAudio = null;

        /// <summary>
        /// The Retro Text RBC
        /// </summary>
		public WelrenixCheckbox RetroText = null;

        /// <summary>
        /// The Retro Transitions RBC
        /// </summary>
        public WelrenixCheckbox RetroTransitions = null;

        /// <summary>
        /// The Retro Commands RBC
        /// </summary>
        public WelrenixCheckbox RetroCommands = null;

        /// <summary>
        /// The Normal Audio RBC
        /// </summary>
        public WelrenixCheckbox NormalAudio = null;

        /// <summary>
        /// The Normal Text RBC
        /// </summary>
        public WelrenixCheckbox NormalText = null;

        /// <summary>
        /// The Normal Transitions RBC
        /// </summary>
        public WelrenixCheckbox NormalTransitions = null;

        /// <summary>
        /// The Normal Commands RBC
        /// </summary>
        public WelrenixCheckbox NormalCommands = null;

        /// <summary>
        /// The Command RBC 
        /// </summary>
        public RadioButtonCollection CommandRBC = null;

        /// <summary>
        /// The Audio RBC
        /// </summary>
		public RadioButtonCollection AudioRBC = null;

        /// <summary>
        /// The Text RBC
        /// </summary>
		public RadioButtonCollection TextRBC = null;

        /// <summary>
        /// The Transitions RBC
        /// </summary>
        public RadioButtonCollection TransitionsRBC = null;

        /// <summary>
        /// Tips check box object
        /// </summary>
        public WelrenixCheckbox TipsCheck = null;

        /// <summary>
        /// Tips reset button object
        /// </summary>
        public WelrenixButton ResetTipsButton = null;

        /// <summary>
        /// The Music Volume Slider
        /// </summary>
		public WelrenixSlider MusicVolume = null;

        /// <summary>
        /// The Sfx Volume Slider
        /// </summary>
		public WelrenixSlider SoundEffectsVolume = null;

        /// <summary>
		/// The Cinematic Volume slider
		/// </summary>
		public WelrenixSlider CinematicsVolume = null;

        /// <summary>
        /// The Resolution pop list
        /// </summary>
        public WelrenixPopList Resolution = null;

        /// <summary>
        /// The Save Button
        /// </summary>
		public WelrenixButton SaveButton = null;

        /// <summary>
        /// The Default Button
        /// </summary>
		public WelrenixButton DefaultButton = null;

        /// <summary>
        /// The Notifier Dialog
        /// </summary>
        public NotifierDialog NotifyDialog = null;

        /// <summary>
        /// The screen width
        /// </summary>
        private int m_screenWidth = 1920;

        /// <summary>
        /// The screen height
        /// </summary>
        private int m_screenHeight = 1080;

        /// <summary>
        /// Determines whether this instance initializing.
        /// </summary>
        private bool m_initializing = true;

        /// <summary>
        /// Whether the music type was changed
        /// </summary>
		private bool m_musicTypeChanged = false;

        /// <summary>
        /// The SETTINGS string
        /// </summary>
        private string settings = "SETTINGS";

        /// <summary>
        /// The SAVED string
        /// </summary>
        private string savedMsg = "Your settings have been saved.";

        /// <summary>
        /// Performs extra amounts of awakening
        /// </summary>
        protected override void DoAwake()
        {
            // The base awake runs first so the fading window is set up before any handlers or
            // controls are touched here.
            base.DoAwake();

            settings = WelrenixLocalization.Instance.GetUnkeyed(settings);
            savedMsg = WelrenixLocalization.Instance.GetUnkeyed(savedMsg);

            // Setup selections
            SetSaveEnabled(false);

            // Handlers are wired while this flag is true, so loading saved values into the
            // controls below does not enable Save or play preview sounds.
            m_initializing = true;
            CommandRBC.OnCheckedChanged = OnRetroCommandChanged;
            AudioRBC.OnCheckedChanged = OnRetroAudioChanged;
            TextRBC.OnCheckedChanged = OnRetroTextChanged;
            TransitionsRBC.OnCheckedChanged = OnRetroTransitionsChanged;
            TipsCheck.OnCheckedHandler = OnTipsChanged;
            ResetTipsButton.OnClickHandler = OnResetTipsClicked;
            MusicVolume.OnValueChanged = OnMusicChanged;
            SoundEffectsVolume.OnValueChanged = OnSfxChanged;
            CinematicsVolume.OnValueChanged = OnCinematicVolumeChange;
            Resolution.OnSelectionChanged = OnResolutionChanged;

            SaveButton.OnClickHandler = OnSaveClicked;
            DefaultButton.OnClickHandler = OnDefaultClicked;

            // Setup from save
            SetupFromSave();

            // Reset Tips is only clickable when the save system is ready and at least one tip
            // group has been shown; otherwise there is nothing to reset.
            if (SaveSystem.Instance.Initialized
                && SaveSystem.Instance.Data.TipGroupsShown.Count > 0)
            {
                ResetTipsButton.Mode = WelrenixButton.ButtonMode.Enabled;
            }
            else
            {
                ResetTipsButton.Mode = WelrenixButton.ButtonMode.Disabled;
            }
        }

        /// <summary>
        /// Hide complete call
        /// </summary>
        protected override void HideComplete()
        {
            base.HideComplete();

            // The preview clips are loaded on show, so they are stopped and unloaded on hide to
            // avoid leaving them playing or resident.
            m_sfx.Stop();
            m_sfx.Unload();
            m_cinematics.Stop();
            m_cinematics.Unload();
        }

        /// <summary>
        /// When the show completes
        /// </summary>
        protected override void ShowComplete()
        {
            base.ShowComplete();

            // Setup sounds
            SoundManager soundManager = SoundManager.Instance;

            // The flag clears only once the window is fully shown; from here on control changes
            // count as user edits.
            m_initializing = false;
            // Picks the retro or normal settings music from the saved audio choice, not the
            // unsaved radio selection.
            ResetMusicType();

            // Folds the current effective volume into the modifier and sets the base volume to 1,
            // so the fade starts from what is heard now. For example volume 0.5 with modifier 0.8
            // becomes volume 1 with modifier 0.4, then fades to the slider value over 0.5 seconds.
            float effectiveVolume = m_music.Volume * m_music.VolumeModifier;
            m_music.Volume = 1f;
            m_music.VolumeModifier = effectiveVolume;
            m_music.AddState(new FadeVolumeModifierState(MusicVolume.SliderValue, 0.5f));

            // The preview clips take the slider values directly so the first slider drag plays at
            // the chosen level.
            m_sfx = soundManager.GetOrLoadClip("settings_click");
            m_sfx.VolumeModifier = SoundEffectsVolume.SliderValue;

            m_cinematics = soundManager.GetOrLoadClip("dialogue_up");
            m_cinematics.VolumeModifier = CinematicsVolume.SliderValue;
        }

        /// <summary>
        /// Sets up the controls from the saved settings
        /// </summary>
        public void SetupFromSave()
        {
            UpdateSettings();
        }
        
        /// <summary>
        /// Sets the default settings
        /// </summary>
        public void SetDefault()
        {
            // Defaults are written to storage at once, before the controls are refreshed from
            // them, so the screen matches what was saved.
            SettingsManager.Instance.ResetAll();
            SettingsManager.Instance.Save();
            KeyConfig.Instance.Initialize();

            // Update settings
			UpdateSettings();
            ResetMusicType();
            UpdateSounds();
            UpdateResolution();

            // After restoring defaults the controls equal the saved state, so there is nothing
            // left to save.
            SetSaveEnabled(false);
        }

        /// <summary>
        /// Save the settings
        /// </summary>
        public void SaveSettings()
        {
            SettingsManager settingsManager = SettingsManager.Instance;

            // Save it
			// Commands
            BooleanSetting retroCmd = settingsManager.GetSetting<BooleanSetting>("Options.RetroCommands");
            retroCmd.Value = RetroCommands.IsChecked;

            // Audio
            BooleanSetting retroAudio = settingsManager.GetSetting<BooleanSetting>("Options.RetroAudio");
            retroAudio.Value = RetroAudio.IsChecked;

            // Text
            BooleanSetting retroText = settingsManager.GetSetting<BooleanSetting>("Options.RetroText");
            retroText.Value = RetroText.IsChecked;

            // Transitions
            BooleanSetting retroTrans = settingsManager.GetSetting<BooleanSetting>("Options.RetroTransitions");
            retroTrans.Value = RetroTransitions.IsChecked;

            // Audio Sliders
            FloatSetting musicVol = settingsManager.GetSetting<FloatSetting>("Options.MusicVolume");
            musicVol.Value = MusicVolume.SliderValue;

            FloatSetting sfxVol = settingsManager.GetSetting<FloatSetting>("Options.SfxVolume");
            sfxVol.Value = SoundEffectsVolume.SliderValue;

            FloatSetting cinVol = settingsManager.GetSetting<FloatSetting>("Options.CinematicVolume");
            cinVol.Value = CinematicsVolume.SliderValue;
            
            // Runs after RetroAudio has been written above, so ResetMusicType reads the new value
            // and picks the matching music clip.
            if (m_musicTypeChanged)
                ResetMusicType();

            BooleanSetting tipsActive = settingsManager.GetSetting<BooleanSetting>("Options.TipsActive");
            tipsActive.Value = TipsCheck.IsChecked;

			// All settings are assigned before this single save, so the stored file gets every
			// change together.
			settingsManager.Save();

            // Key configuration is reinitialized after saving, presumably so it picks up the new
            // command mode.
            KeyConfig.Instance.Initialize();

            // Update settings
            UpdateSounds();
            UpdateResolution();

            // Disable save
            SetSaveEnabled(false);
        }

        /// <summary>
        /// Updates the settings off of the saved data
        /// </summary>
        public void UpdateSettings()
        {
            // Commands
            BooleanSetting retroCmd = SettingsManager.Instance.GetSetting<BooleanSetting>("Options.RetroCommands");
            // Each Retro and Normal pair is set as opposites so exactly one of the pair is
            // checked.
            RetroCommands.IsChecked = retroCmd.Value;
            NormalCommands.IsChecked = !retroCmd.Value;

            // Audio
            BooleanSetting retroAudio = SettingsManager.Instance.GetSetting<BooleanSetting>("Options.RetroAudio");
            RetroAudio.IsChecked = retroAudio.Value;
			NormalAudio.IsChecked = !retroAudio.Value;

            // Text
            BooleanSetting retroText = SettingsManager.Instance.GetSetting<BooleanSetting>("Options.RetroText");
            RetroText.IsChecked = retroText.Value;
			NormalText.IsChecked = !retroText.Value;

            // Transitions
            BooleanSetting retroTrans = SettingsManager.Instance.GetSetting<BooleanSetting>("Options.RetroTransitions");
            RetroTransitions.IsChecked = retroTrans.Value;
			NormalTransitions.IsChecked = !retroTrans.Value;

            // Tips
            BooleanSetting tipsActive = SettingsManager.Instance.GetSetting<BooleanSetting>("Options.TipsActive");
            TipsCheck.IsChecked = tipsActive.Value;

            // Audio Sliders
            FloatSetting musicVol = SettingsManager.Instance.GetSetting<FloatSetting>("Options.MusicVolume");
            MusicVolume.SliderValue = musicVol.Value;
            
            FloatSetting sfxVol = SettingsManager.Instance.GetSetting<FloatSetting>("Options.SfxVolume");
            SoundEffectsVolume.SliderValue = sfxVol.Value;
            
            FloatSetting cinVol = SettingsManager.Instance.GetSetting<FloatSetting>("Options.CinematicVolume");
            CinematicsVolume.SliderValue = cinVol.Value;
        }

        /// <summary>
        /// Updates the resolution
        /// </summary>
        public void UpdateResolution()
        {
        }

        /// <summary>
        /// Updates the sound effects based off of the current volumes specified
        /// </summary>
        private void UpdateSounds()
        {
            // Applies slider values to every clip in each category, loaded or not, so sounds
            // played later use the new levels.
            IEnumerable<ISoundClip> allMusic = SoundManager.Instance.GetAvailableClips(SoundManager.SearchCriteria.All, "music");
            foreach (ISoundClip clip in allMusic)
            {
                clip.VolumeModifier = MusicVolume.SliderValue;
            }

            IEnumerable<ISoundClip> allSFX = SoundManager.Instance.GetAvailableClips(SoundManager.SearchCriteria.All, "sfx");
            foreach (ISoundClip clip in allSFX)
            {
                clip.VolumeModifier = SoundEffectsVolume.SliderValue;
            }

            IEnumerable<ISoundClip> allCinematics = SoundManager.Instance.GetAvailableClips(SoundManager.SearchCriteria.All, "cinematic");
            foreach (ISoundClip clip in allCinematics)
            {
                clip.VolumeModifier = CinematicsVolume.SliderValue;
            }
        }

        /// <summary>
        /// Called when the user wants to revert the settings to their defaults.
        /// </summary>
        /// <param name="btn">Button clicked.</param>
        private void OnDefaultClicked(WelrenixButton btn)
        {
            SetDefault();
            // The same saved message is shown for defaults because SetDefault also writes the
            // settings to storage.
            NotifyDialog.Show(settings, savedMsg);
        }

        /// <summary>
        /// Called when the user wants to save the current settings.
        /// </summary>
        /// <param name="btn">Button clicked.</param>
        private void OnSaveClicked(WelrenixButton btn)
        {
            SaveSettings();
            NotifyDialog.Show(settings, savedMsg);
        }

        /// <summary>
        /// When the resolution selection is changed
        /// </summary>
        private void OnResolutionChanged(string res)
        {
            // In the editor, resolution changes are only applied during initialization; later user
            // changes are ignored.
            if (Application.isEditor && !m_initializing)
                return;

            // Expects text like "1280x720"; a value with no 'x' or a non-numeric part throws here.
            string[] split = res.Split('x');

            m_screenWidth = System.Convert.ToInt32(split[0]);
            m_screenHeight = System.Convert.ToInt32(split[1]);

            if (!m_initializing)
            {
                SetSaveEnabled(true);
            }
        }

        /// <summary>
        /// When the retro state changed
        /// </summary>
        private void OnRetroCommandChanged(WelrenixCheckbox checkBox)
        {
            if (!m_initializing)
            {
                SetSaveEnabled(true);
            }
        }

        /// <summary>
        /// When the retro state changed
        /// </summary>
        private void OnRetroAudioChanged(WelrenixCheckbox checkBox)
        {
            if (!m_initializing)
            {
                // Remembers the audio style change so saving reloads the settings music of the new
                // style.
                m_musicTypeChanged = true;
                SetSaveEnabled(true);
            }
        }

        /// <summary>
        /// When the retro state changed
        /// </summary>
        private void OnRetroTextChanged(WelrenixCheckbox checkBox)
        {
            if (!m_initializing)
            {
                SetSaveEnabled(true);
            }
        }

        /// <summary>
        /// When the retro state changed
        /// </summary>
        private void OnRetroTransitionsChanged(WelrenixCheckbox checkBox)
        {
            if (!m_initializing)
            {
                SetSaveEnabled(true);
            }
        }

        /// <summary>
        /// When the tips toggle changes
        /// </summary>
        private void OnTipsChanged(bool isChecked)
        {
            if (!m_initializing)
            {
                SetSaveEnabled(true);
            }
        }

        /// <summary>
        /// When the sfx slider changed
        /// </summary>
        private void OnSfxChanged(float volume)
        {
            if (!m_initializing)
            {
                // Apply the sound FX
                m_sfx.VolumeModifier = volume;
                // The preview only starts when not already playing, so dragging the slider does
                // not restart the click on every step.
                if (!m_sfx.isPlaying)
                {
                    m_sfx.Play();
                }

                SetSaveEnabled(true);
            }
        }

        /// <summary>
        /// When the music slider is changed
        /// </summary>
        private void OnMusicChanged(float volume)
        {
            if (!m_initializing)
            {
                // A short 0.1 second fade follows the slider smoothly without abrupt jumps.
                m_music.AddState(new FadeVolumeModifierState(MusicVolume.SliderValue, 0.1f));
                SetSaveEnabled(true);
            }
        }

        /// <summary>
        /// When the cinematc volume is changed
        /// </summary>
        private void OnCinematicVolumeChange(float volume)
        {
            if(!m_initializing)
            {
                // Apply the sound FX
                m_cinematics.VolumeModifier = volume;
                if (!m_cinematics.isPlaying)
                {
                    m_cinematics.Play();
                }

                SetSaveEnabled(true);
            }
        }

        /// <summary>
        /// Sets if save is enabled
        /// </summary>
        private void SetSaveEnabled(bool enabled)
        {
            if (enabled)
                SaveButton.Mode = WelrenixButton.ButtonMode.Enabled;
            else
                SaveButton.Mode = WelrenixButton.ButtonMode.Disabled;
        }

        /// <summary>
        /// Resets the music type
        /// </summary>
		private void ResetMusicType()
        {
            m_musicTypeChanged = false;
            BooleanSetting retroAudio = SettingsManager.Instance.GetSetting<BooleanSetting>("Options.RetroAudio");

            // A missing RetroAudio setting falls back to the normal settings music.
            if (retroAudio != null && retroAudio.Value)
                m_music = SoundManager.Instance.GetOrLoadClip("retro_settings");
            else
                m_music = SoundManager.Instance.GetOrLoadClip("settings");
        }

        /// <summary>
        /// Called when the reset tips button click is registered
        /// </summary>
        private void OnResetTipsClicked(WelrenixButton btn)
        {
            // Once tips are reset there are none shown, so the button stays disabled until tips
            // are shown again.
            SaveSystem.Instance.ResetTipGroups();
            ResetTipsButton.Mode = WelrenixButton.ButtonMode.Disabled;
        }
    }
}
