/*
 * Listener component that relays float channel raises to its serialized UnityEvent.
 */
namespace EventsSystem.EventChannel
{
    public class FloatEventListener : EventListener<float> { }
}
