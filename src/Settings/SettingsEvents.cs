/*
 * Events marking that settings finished initializing and were saved.
 */
using WELRENIX.EventSystem;

namespace WELRENIX.Settings
{
    public class SettingsInitializedEvent : EventBase { }
    public class SettingsSavedEvent : EventBase { }
}
