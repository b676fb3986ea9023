using UnityEngine;

namespace EventsSystem.EventChannel
{
    /// <summary>
    /// Event channel for events with no arguments.
    /// </summary>
    [CreateAssetMenu(menuName = "Events/Channels/Empty")]
    public class EventChannel : EventChannel<Empty>
    {
        /// <summary>
        /// The default argument lets callers raise the channel with no value.
        /// </summary>
        public override void Invoke(Empty value = default) {
            base.Invoke(value);
        }
    }
}
