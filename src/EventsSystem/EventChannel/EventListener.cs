namespace EventsSystem.EventChannel
{
    /// <summary>
    /// Event listener for events with no arguments.
    /// </summary>
    public class EventListener : EventListener<Empty> { }
}
