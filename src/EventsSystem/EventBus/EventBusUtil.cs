/*
 * Before the first scene loads, collects the event types and builds the matching closed EventBus<>
 * type for each one. ClearAllBuses then empties every bus's static set by calling its private
 * Clear through reflection.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace EventsSystem.EventBus {
    public static class EventBusUtil
    {
        public static IReadOnlyList<Type> EventTypes { get; set; }
        public static IReadOnlyList<Type> EventBusTypes { get; set; }
    
        /// <summary>
        /// Selects the private static Clear declared on each bus type.
        /// </summary>
        const BindingFlags Static = BindingFlags.NonPublic | BindingFlags.Static;

        [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.BeforeSceneLoad)]
        public static void Initialize() {
            EventTypes = PredefinedAssemblyUtil.GetTypes(typeof(IEvent));
            EventBusTypes = InitializeAllBuses();
        }
    
        static List<Type> InitializeAllBuses() {
            List<Type> resultList = new List<Type>();
            var openBusType = typeof(EventBus<>);

            foreach (var eventType in EventTypes) {
                // Each closed type has its own static binding set, so clearing needs one call per
                // event type.
                var closedBusType = openBusType.MakeGenericType(eventType);
                resultList.Add(closedBusType);
            }

            return resultList;
        }

        public static void ClearAllBuses() {
            // Requires Initialize to have run first, because EventBusTypes is null before that.
            for (var i = 0; i < EventBusTypes.Count; i++) {
                var method = EventBusTypes[i].GetMethod("Clear", Static);
                method?.Invoke(null, null);
            }
        }
    }
}
