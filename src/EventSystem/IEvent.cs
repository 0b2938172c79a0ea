namespace WELRENIX.EventSystem
{
    /// <summary>
    /// Anything that can be posted through the EventManager. The time stamps are set by the
    /// manager when the event is posted and decide the order of dispatch.
    /// </summary>
    public interface IEvent
    {
        float PostTimeStamp { get; set; }
        float DispatchTimeStamp { get; set; }
        int FramePostOrder { get; set; }
    }
}
