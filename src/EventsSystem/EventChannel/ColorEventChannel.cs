/*
 * Creatable channel asset that broadcasts Color values to registered listeners.
 */
using UnityEngine;

namespace EventsSystem.EventChannel
{
    [CreateAssetMenu(menuName = "Events/Channels/Color")]
    public class ColorEventChannel : EventChannel<Color> {}
}
