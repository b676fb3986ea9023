/*
 * Creatable channel asset that broadcasts int values to registered listeners.
 */
using UnityEngine;

namespace EventsSystem.EventChannel
{
    [CreateAssetMenu(menuName = "Events/Channels/Int")]
    public class IntEventChannel : EventChannel<int> {}
}
