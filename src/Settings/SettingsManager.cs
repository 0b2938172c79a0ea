using System.Collections.Generic;
using WELRENIX.Settings.Serializables;
using WELRENIX.Save;
using UnityEngine;
using WELRENIX.EventSystem;

namespace WELRENIX.Settings
{
    /// <summary>
    /// Implements a prototype of The Settings Manager Object Model.
    /// </summary>
    public sealed class SettingsManager
    {
        /// <summary>
        /// The singleton instance of the SettingsManager class.
        /// </summary>
        private static readonly SettingsManager m_instance = new SettingsManager();
		
		/// <summary>
		/// The saved settings container.
		/// </summary>
		private SavedSettingsContainer m_savedSettingsContainer;

        /// <summary>
        /// The holder of the settings.
        /// </summary>
		private Dictionary<string, Setting> m_settings = new Dictionary<string, Setting>();

        /// <summary>
        /// The saved settings file.
        /// </summary>
        private WELRENIX.Save.FileData m_savedSettingsFile;

        /// <summary>
        /// Initializes a new instance of the SettingsManager class.
        /// </summary>
        private SettingsManager()
        {
            // Initialize the file data for the saved settings file.
            m_savedSettingsFile = new WELRENIX.Save.FileData();
            m_savedSettingsFile.FileName = "Settings";
            m_savedSettingsFile.Extension = ".xml";
            // Building this singleton also touches SaveManager.Instance, which creates it and logs
            // the save path.
            m_savedSettingsFile.Directory = SaveManager.Instance.SavePath;
        }

        #region Properties

        /// <summary>
        /// Access to the singleton instance.
        /// </summary>
        public static SettingsManager Instance
        {
            get { return m_instance; }
        }

        #endregion // Properties

        #region Getters and Setters

        /// <summary>
        /// Gets the setting for the specified id.
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public T GetSetting<T>(string id) where T : Setting
        {
			if(m_settings.ContainsKey(id))
            {
                // `as T` yields null when the stored setting is of another type, the same result
                // as a missing id.
                return m_settings[id] as T;
            }

            return null;
        }

        /// <summary>
        /// Adds a setting if possible.
        /// </summary>
        public void AddSetting(Setting setting)
        {
            // The first setting with an id wins. Later ones are logged and discarded.
            if(m_settings.ContainsKey(setting.ID))
            {
                Debugger.LogFormat(Debugger.Severity.Warning, "Cannot add duplicate setting entries of {0} to the SettingsManager.", setting.ID);
            }else
                m_settings.Add(setting.ID, setting);
        }

        #endregion // Getters and Setters

        #region Public Methods

        /// <summary>
        /// Initializes all settings that are in the specified container.
        /// </summary>
        public void Initialize(SettingsContainer container)
        {
            // Cleared so that re-initializing replaces the settings instead of merging into them.
            m_settings.Clear();
            foreach (var setting in container.Settings)
            {
                // We do this beforehand because some of the settings may be dependent on other ones.
                setting.Load();
                
                // A setting with a duplicate id has still run Load before it is discarded here.
                AddSetting(setting);
            }
            
            // Fire off the initialized event.
            EventManager.Instance.Post(new SettingsInitializedEvent());
        }

        /// <summary>
        /// Saves all the settings for this game.
        /// </summary>
        public void Save()
        {
            foreach (var setting in m_settings)
            {
                setting.Value.Save();
            }

            // Writes PlayerPrefs to disk once, after every setting has saved.
            PlayerPrefs.Save();

            // Fire off the saved event.
            EventManager.Instance.Post(new SettingsSavedEvent());
        }

        /// <summary>
        /// Resets all the settings for this game.
        /// </summary>
        public void ResetAll()
        {
            foreach (var setting in m_settings)
            {
                setting.Value.Reset();
            }

            // Reset values are not persisted here, and no PlayerPrefs.Save runs. A later Save
            // writes them. Listeners get the same event as after Save.
            EventManager.Instance.Post(new SettingsSavedEvent());
        }

        #endregion //Public Methods
    }
}
