/*
 * Listener component that relays bool channel raises to its serialized UnityEvent.
 */
namespace EventsSystem.EventChannel
{
    public class BoolEventListener : EventListener<bool> { }
}
