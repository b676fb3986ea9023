/*
 * Listener component that relays int channel raises to its serialized UnityEvent.
 */
namespace EventsSystem.EventChannel
{
    public class IntEventListener : EventListener<int> { }
}
