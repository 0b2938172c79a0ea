using System;
using WELRENIX.GameData;

namespace WELRENIX.Settings.Serializables
{
    /// <summary>
    /// One persisted option, kept in PlayerPrefs under its ID. The subclasses are known to the
    /// data loader through GameDataSerializable, so a settings file names them with xsi:type.
    /// </summary>
    [Serializable]
    [GameDataSerializable]
    public class Setting
    {
        public string ID { get; set; }

        /// <summary>
        /// Reads the value from PlayerPrefs.
        /// </summary>
        public virtual void Load()
        {
        }

        /// <summary>
        /// Writes the value to PlayerPrefs.
        /// </summary>
        public virtual void Save()
        {
        }

        /// <summary>
        /// Sets the value back to its default.
        /// </summary>
        public virtual void Reset()
        {
        }
    }
}
