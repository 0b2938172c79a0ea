namespace WELRENIX.EventSystem
{
    /// <summary>
    /// Base for every event; it only holds the time stamps the EventManager writes on posting.
    /// </summary>
    public abstract class EventBase : IEvent
    {
        public float PostTimeStamp { get; set; }
        public float DispatchTimeStamp { get; set; }
        public int FramePostOrder { get; set; }
    }
}
