/*
 * Holds two callbacks for one event type, one taking the event and one taking nothing, which
 * EventBus calls in that order on each raise.
 */
using System;

namespace EventsSystem.EventBus {
    public class EventBinding<T> : IEventBinding<T> where T : IEvent {
        /// <summary>
        /// Both delegates start as no-ops, so a binding built with either constructor still has
        /// something to call for the other one.
        /// </summary>
        Action<T> onEvent = _ => { };
        Action onEventNoArgs = () => { };
    
        public EventBinding(Action<T> onEvent) => this.onEvent = onEvent;
        public EventBinding(Action onEventNoArgs) => this.onEventNoArgs = onEventNoArgs;

        Action<T> IEventBinding<T>.OnEvent {
            get => onEvent;
            set => onEvent = value;
        }

        Action IEventBinding<T>.OnEventNoArgs {
            get => onEventNoArgs;
            set => onEventNoArgs = value;
        }


        public void Add(Action onEvent) => onEventNoArgs += onEvent;
        public void Remove(Action onEvent) => onEventNoArgs -= onEvent;
    
        public void Add(Action<T> onEvent) => this.onEvent += onEvent;
        public void Remove(Action<T> onEvent) => this.onEvent -= onEvent;
    }
}
