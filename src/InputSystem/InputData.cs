/*
 * Wraps one Input System action. Trigger turns each callback context into a stored Value and fires
 * the Action event, while the pressed-state properties query the wrapped action directly.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.InputSystem;

namespace InputSystem {
    public abstract class InputData<T> {
        /// <summary>
        /// Starts with an empty delegate, so Invoke has a target even when there are no
        /// subscribers.
        /// </summary>
        public event UnityAction<T> Action = delegate { };
        bool enabled;
        public InputAction InputAction;
    
        public abstract void Trigger(InputAction.CallbackContext context);

        public bool Enabled => enabled;

        public void Enable() {
            enabled = true;
        }

        public void Disable() {
            enabled = false;
        }

        public bool IsPressed => InputAction.IsPressed();

        public bool WasPressedThisFrame => InputAction.WasPressedThisFrame();

        public bool WasReleasedThisFrame => InputAction.WasReleasedThisFrame();

        public T Value { get; protected set; }

        protected void Invoke(T input) => Action?.Invoke(input);
    }

    public class BoolInputData : InputData<bool> {
        public override void Trigger(InputAction.CallbackContext context) {
            // Only the Started and Canceled phases change anything; every other phase leaves Value
            // and subscribers untouched.
            switch (context) {
                case { phase: InputActionPhase.Started }:
                    // Subscribers run before Value is updated, so reading Value inside a handler
                    // returns the previous state.
                    Invoke(true);
                    Value = true;
                    break;
                case { phase: InputActionPhase.Canceled }:
                    Invoke(false);
                    Value = false;
                    break;
            }
        }
    }

    public class Vector2InputData : InputData<Vector2> {
        public override void Trigger(InputAction.CallbackContext context) {
            // Every phase updates Value first, and subscribers then receive that same value.
            Value = context.ReadValue<Vector2>();
            Invoke(Value);
        }
    }
}
