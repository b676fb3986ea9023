namespace EventsSystem.EventChannel
{
    /// <summary>
    /// Implemented by listeners that take a T each time Raise is called.
    /// </summary>
    public interface IEventListener<T>
    {
        void Raise(T value);
    }
}
