using System;
using System.Collections.Generic;
using System.Linq;

namespace EventsSystem.EventBus {
    public static class PredefinedAssemblyUtil {
        /// <summary>
        /// Unity's predefined script assemblies; other assemblies are not searched.
        /// </summary>
        static readonly string[] PredefinedAssemblyNames = {
            "Assembly-CSharp", "Assembly-CSharp-firstpass", "Assembly-CSharp-Editor", "Assembly-CSharp-Editor-firstpass"
        };

        /// <summary>
        /// The concrete types in the loaded predefined assemblies that implement the given interface.
        /// </summary>
        public static List<Type> GetTypes(Type interfaceType) {
            return AppDomain.CurrentDomain.GetAssemblies()
                .Where(assembly => PredefinedAssemblyNames.Contains(assembly.GetName().Name))
                .SelectMany(assembly => assembly.GetTypes())
                .Where(type => interfaceType.IsAssignableFrom(type) && !type.IsInterface && !type.IsAbstract)
                .ToList();
        }
    }
}
