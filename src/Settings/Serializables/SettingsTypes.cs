/*
 * Typed Setting subclasses that keep their values in Unity PlayerPrefs under the setting's ID,
 * loading with the configured default as fallback and resetting back to it. Booleans are stored as
 * strings, floats and integers use PlayerPrefs' native types, and key mappings store one string
 * per action.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace WELRENIX.Settings.Serializables
{
    [Serializable]
    public class BooleanSetting : Setting
    {
        public bool Value { get; set; }
        public bool Default { get; set; }

        public override void Load()
        {
            // Stored as bool.ToString text such as "True", which bool.Parse accepts in any letter
            // case.
            string newValue = PlayerPrefs.GetString(ID, Default.ToString());
            try
            {
                Value = bool.Parse(newValue);
            }
            catch (Exception e)
            {
                Debugger.LogException(e);
                // Unparsable text falls back to false, not to Default.
                Value = false;
            }
        }

        public override void Save()
        {
            PlayerPrefs.SetString(ID, Value.ToString());
        }

        public override void Reset()
        {
            base.Reset();
            Value = Default;
        }
    }

    [Serializable]
    public class FloatSetting : Setting
    {
        public float Value { get; set; }
        public float Default { get; set; }

        public override void Load()
        {
            // Default applies only when the key is absent.
            Value = PlayerPrefs.GetFloat(ID, Default);
        }

        public override void Save()
        {
            PlayerPrefs.SetFloat(ID, Value);
        }

        public override void Reset()
        {
            base.Reset();
            Value = Default;
        }
    }

    [Serializable]
    public class IntegerSetting : Setting
    {
        public int Value { get; set; }
        public int Default { get; set; }

        public override void Load()
        {
            Value = PlayerPrefs.GetInt(ID, Default);
        }

        public override void Save()
        {
            PlayerPrefs.SetInt(ID, Value);
        }

        public override void Reset()
        {
            base.Reset();
            Value = Default;
        }
    }

    [Serializable]
    public class KeyMappingSettings : Setting
    {
        [XmlElement("KeyMapping")]
        public List<KeyMapping> KeyMappings = new List<KeyMapping>();

        public override void Load()
        {
            foreach (var mapping in KeyMappings)
            {
                // Each action gets its own key, ID.Action; example: ID "Keys" and action "Jump"
                // give "Keys.Jump".
                var newValue = PlayerPrefs.GetString(ID + "." + mapping.Action, mapping.DefaultKey.ToString());
                // Case-insensitive parse of a KeyCode name; a name that matches no KeyCode throws
                // out of Load.
                mapping.Key = (KeyCode) Enum.Parse(typeof (KeyCode), newValue, true);
            }
        }

        public override void Save()
        {
            foreach (var mapping in KeyMappings)
                PlayerPrefs.SetString(ID + "." + mapping.Action, mapping.Key.ToString());
        }

        public override void Reset()
        {
            // Deletes each stored key so a later Load returns the default, and sets the live key
            // now; base.Reset is not called here.
            foreach (var mapping in KeyMappings)
            {
                PlayerPrefs.DeleteKey(ID + "." + mapping.Action);
                mapping.Key = mapping.DefaultKey;
            }
        }
    }
}
