using UnityEngine;
using UnityEngine.Events;

namespace EventsSystem.EventChannel
{
    /// <summary>
    /// Registers with its channel when it wakes and deregisters when destroyed; each raise reaches
    /// the serialized UnityEvent.
    /// </summary>
    public abstract class EventListener<T> : MonoBehaviour, IEventListener<T>
    {
        [SerializeField] EventChannel<T> eventChannel;
        [SerializeField] UnityEvent<T> unityEvent;

        void Awake() {
            eventChannel.Register(this);
        }

        void OnDestroy() {
            eventChannel.Deregister(this);
        }

        public void Raise(T value) {
            unityEvent.Invoke(value);
        }
    }

    /// <summary>
    /// Event listener for events with no arguments.
    /// </summary>
    public class EventListener : EventListener<Empty> { }
}
