namespace EventsSystem.EventChannel
{
    /// <summary>
    /// The value carried by channels and listeners for events with no arguments.
    /// </summary>
    public readonly struct Empty { }
}
