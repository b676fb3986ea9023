using UnityEngine;

namespace ScriptableVariables
{
    /// <summary>
    /// Asset-backed value. Each reset puts the serialized initial value back.
    /// </summary>
    public abstract class ScriptableVariable<T> : RuntimeScriptableObject
    {
        [SerializeField] private T initialValue;

        public T Value { get; set; }

        protected override void OnReset() {
            Value = initialValue;
        }
    }
}
