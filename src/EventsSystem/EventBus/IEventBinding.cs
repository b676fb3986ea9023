using System;

namespace EventsSystem.EventBus {
    /// <summary>
    /// The two handlers a bus calls on each raise: the typed one and the no-argument one.
    /// </summary>
    public interface IEventBinding<T> {
        public Action<T> OnEvent { get; set; }
        public Action OnEventNoArgs { get; set; }
    }
}
