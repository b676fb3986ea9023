/*
 * Keeps a separate static set of bindings for each event type T and, on Raise, calls each
 * registered binding's event callback and then its no-argument callback.
 */
using System;
using System.Collections.Generic;

namespace EventsSystem.EventBus {
    public static class EventBus<T> where T : IEvent {
        static readonly HashSet<IEventBinding<T>> bindings = new HashSet<IEventBinding<T>>();

        public static void Register(EventBinding<T> binding) => bindings.Add(binding);

        public static void Deregister(EventBinding<T> binding) => bindings.Remove(binding);

        public static void Raise(T @event) {
            // Iterates a copy so bindings may register or deregister during a raise; the Contains
            // check skips any binding removed before its turn, and bindings added mid-raise are
            // first called on the next raise.
            foreach (var binding in new HashSet<IEventBinding<T>>(bindings)) {
                if(bindings.Contains(binding)) {
                    binding.OnEvent(@event);
                    binding.OnEventNoArgs();
                }
            }
        }

        /// <summary>
        /// Private, and reached by reflection from EventBusUtil.ClearAllBuses.
        /// </summary>
        static void Clear() {
            bindings.Clear();
        }
    }
}
