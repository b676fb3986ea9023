using System;
using UnityEngine;
using UnityEngine.Events;
using Utils.Singletons;

namespace ScriptableVariables {
    [Serializable]
    public class VariableReference<T>
    {
        [SerializeField]
        private ScriptableVariable<T> Variable;
        [SerializeField]
        private UnityEvent<T> OnChange;
    
        /// <summary>
        /// Reads and writes go straight to the assigned variable asset, which must be set. A write
        /// invokes OnChange with the new value.
        /// </summary>
        public T Value
        {
            get => Variable.Value;
            set
            {
                Variable.Value = value;
                OnChange.Invoke(value);
            }
        }
    }
}
