/*
 * Creatable channel asset that broadcasts bool values to registered listeners.
 */
using UnityEngine;

namespace EventsSystem.EventChannel
{
    [CreateAssetMenu(menuName = "Events/Channels/Bool")]
    public class BoolEventChannel : EventChannel<bool> {}
}
