/*
 * Listener component that relays Color channel raises to its serialized UnityEvent.
 */
namespace EventsSystem.EventChannel
{
    public class ColorEventListener : EventListener<UnityEngine.Color> { }
}
