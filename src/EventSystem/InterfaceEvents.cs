namespace WELRENIX.EventSystem
{
    /// <summary>
    /// Posted once the in-game interface has finished loading.
    /// </summary>
    public class InterfaceLoadedEvent : EventBase { }

    /// <summary>
    /// Posted when the inventory has been opened.
    /// </summary>
    public class InventoryOpenedEvent : EventBase { }

    /// <summary>
    /// Posted when the inventory holds more items than it shows and can be scrolled.
    /// </summary>
    public class InventoryScrollableEvent : EventBase { }

    /// <summary>
    /// Posted when the map window has been opened.
    /// </summary>
    public class MapOpenedEvent : EventBase { }
}
