using System;
using System.Xml.Serialization;
using UnityEngine;

namespace WELRENIX.Settings.Serializables
{
    /// <summary>
    /// Binds one action to a key. DefaultKey comes from the settings file; Key is the binding in
    /// use, loaded from PlayerPrefs.
    /// </summary>
    [Serializable]
    public class KeyMapping
    {
        public string Action { get; set; }
        public KeyCode DefaultKey { get; set; }

        /// <summary>
        /// The action also runs while hotkeys are blocked.
        /// </summary>
        public bool BypassInputBlock { get; set; }

        [XmlIgnore]
        public KeyCode Key { get; set; }
    }
}
