/*
 * Listener component that relays KeyCode channel raises to its serialized UnityEvent.
 */
using UnityEngine;

namespace EventsSystem.EventChannel
{
    public class KeyCodeListener : EventListener<KeyCode> { }
}
