/*
 * Creatable channel asset that broadcasts float values to registered listeners.
 */
using UnityEngine;

namespace EventsSystem.EventChannel
{
    [CreateAssetMenu(menuName = "Events/Channels/Float")]
    public class FloatEventChannel : EventChannel<float> {}
}
