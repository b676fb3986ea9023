/*
 * A ScriptableObject channel keeps a set of listeners and passes each invoked value to every one
 * of them. The non-generic variant carries Empty, so argument-less events use the same path.
 */
using System.Collections.Generic;
using UnityEngine;

namespace EventsSystem.EventChannel
{
    public abstract class EventChannel<T> : ScriptableObject
    {
        [SerializeField]
        public T DebugValue;
        /// <summary>
        /// Because this is a set, registering the same listener twice still delivers only one call
        /// per Invoke.
        /// </summary>
        readonly HashSet<IEventListener<T>> observers = new();

    
        public virtual void Invoke(T value) {
            foreach (var observer in observers)
                observer.Raise(value);
        }

        public void Register(IEventListener<T> observer) => observers.Add(observer);

        public void Deregister(IEventListener<T> observer) => observers.Remove(observer);
    }

    /// <summary>
    /// Event channel for events with no arguments.
    /// </summary>
    [CreateAssetMenu(menuName = "Events/Channels/Empty")]
    public class EventChannel : EventChannel<Empty>
    {
        /// <summary>
        /// The default value lets callers raise the event with no argument.
        /// </summary>
        public override void Invoke(Empty value = default) {
            base.Invoke(value);
        }
    }
}
