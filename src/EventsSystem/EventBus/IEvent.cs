namespace EventsSystem.EventBus {
    /// <summary>
    /// Marks a type as an event that an EventBus&lt;T&gt; carries.
    /// </summary>
    public interface IEvent { }
}
