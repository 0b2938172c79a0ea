using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using WELRENIX.GameData.Serializables;
using WELRENIX.Settings.Serializables;
using WELRENIX.Settings;
using WELRENIX.Input.QuickSelect.Events;
using WELRENIX.Input.QuickSelect;

namespace WELRENIX.Input
{

    /// <summary>
    /// Singleton that maps keys to action names and each action to one handler. It also tracks
    /// hotkey blocks per requestor.
    /// </summary>
    public sealed class KeyConfig
    {
        private Dictionary<KeyCode, string> m_keyToActionMapping = new Dictionary<KeyCode, string>();
        private Dictionary<string, KeyPressedDelegate> m_handlers = new Dictionary<string, KeyPressedDelegate>();

        #region singleton things
        public static KeyConfig Instance { get { return m_instance; } }
        private static readonly KeyConfig m_instance = new KeyConfig();
        #endregion

        #region Key_blocking
        private bool m_blocked = false;
        private Dictionary<string, List<string>> m_blockExceptions = new Dictionary<string, List<string>>();
        #endregion

        public delegate void KeyPressedDelegate(string action, KeyCode key);

        
        // on key pressed -- called by keyboard input handler
        private void OnKeyPressed(KeyCode keyPressed)
        {
            // Exceptions from lookup or handlers are logged, not rethrown, so one failing handler
            // does not stop later key presses.
            try
            {
                // if the key is mapped to an action, get the handler for it
                if (m_keyToActionMapping.ContainsKey(keyPressed))
                {
                    string action = m_keyToActionMapping[keyPressed];

                    //if the hotkeys are blocked and the action isn't on the exception list, return
                    if (m_blocked)
                    {
                        // While blocked, an action passes only if every requestor lists it. For
                        // example, A allows Map and B allows Map and Inventory, so only Map
                        // passes. One empty list blocks everything.
                        foreach (List<string> exceptions in m_blockExceptions.Values)
                        {
                            if (!exceptions.Contains(action))
                                return;
                        }
                    }



                    if (m_handlers.ContainsKey(action))
                    {
                        KeyPressedDelegate handler = m_handlers[action];

                        // call the handler
                        handler(action, keyPressed);
                    }
                }
            }
            catch (System.Exception ex)
            {
                Debugger.LogException(ex);
            }
        }

        /// <summary>
        /// Makes all hotkeys inactive
        /// </summary>
        public void BlockAllHotkeys(string requestorID)
        {
            // An empty exception list blocks every action until ClearBlock is called with the same
            // id.
            BlockHotkeys(requestorID, new List<string>());
        }

        /// <summary>
        /// Makes all hotkeys non-registered except for one
        /// </summary>
        /// <param name="exception">The name of the action's hotkey the player should still be able to activate</param>
        public void BlockHotkeys(string requestorID, string exception)
        {
            BlockHotkeys(requestorID, new string[] { exception });
        }

        /// <summary>
        /// Makes all hotkeys non-registered except for one
        /// </summary>
        /// <param name="exceptions">The name of an action's hotkey the player should still be able to activate</param>
        public void BlockHotkeys(string requestorID, IEnumerable<string> exceptions)
        {
            m_blocked = true;

            // Blocking again with the same requestor replaces its exceptions instead of adding to
            // them.
            if (m_blockExceptions.ContainsKey(requestorID))
                m_blockExceptions[requestorID].Clear();
            else
                m_blockExceptions.Add(requestorID, new List<string>());

            m_blockExceptions[requestorID].AddRange(exceptions);
        }

        /// <summary>
        ///  Makes hotkeys usable again
        /// </summary>
        public void ClearBlock(string requestorID)
        {
            if (m_blockExceptions.ContainsKey(requestorID))
                m_blockExceptions.Remove(requestorID);

            // Hotkeys unblock only when no requestor remains, including after clearing an id that
            // was never blocked.
            if (m_blockExceptions.Count == 0)
                m_blocked = false;
        }

        public void Initialize()
        {
            KeyMappingSettings settings = SettingsManager.Instance.GetSetting<KeyMappingSettings>("Options.KeyMappings");

            KeyboardInputHandler keyHandler = InputManager.Instance.GetInputHandler<KeyboardInputHandler>();
            // Unregistered first so Initialize can be re-run when the mappings change.
            keyHandler.UnregisterKeyHandler(OnKeyPressed);

            // setup the key mappings
            m_keyToActionMapping.Clear();
            foreach (var mapping in settings.KeyMappings)
            {
                // KeyCode.None marks an unbound action and is skipped.
                if(mapping.Key != KeyCode.None)
                {
                    // Dictionary.Add throws on a duplicate key, so each KeyCode may appear in only
                    // one mapping.
                    m_keyToActionMapping.Add(mapping.Key, mapping.Action);
                    keyHandler.RegisterKeyHandler(mapping.Key, OnKeyPressed, mapping.BypassInputBlock);
                }
            }
        }


        public void AddHandler(string action, KeyPressedDelegate handler)
        {
            // The first handler for an action wins. Later calls for that action are ignored until
            // RemoveHandler.
            if (!m_handlers.ContainsKey(action))
            {
                m_handlers.Add(action, handler);
            }
        }

        /// <summary>
        /// Removes whichever handler is registered for the action, regardless of who added it.
        /// </summary>
        public void RemoveHandler(string action)
        {
            if (m_handlers.ContainsKey(action))
            {
                m_handlers.Remove(action);
            }
        }

    }
}
