/*
 * Creatable channel asset that broadcasts KeyCode values to registered listeners.
 */
using UnityEngine;

namespace EventsSystem.EventChannel
{
    [CreateAssetMenu(menuName = "Events/Channels/KeyCode")]
    public class KeyCodeChannel : EventChannel<KeyCode> { }
}
