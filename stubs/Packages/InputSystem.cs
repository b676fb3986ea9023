// Stand-in for Unity's Input System package (UnityEngine.InputSystem): InputAction with its phases
// and callbacks, and a device side (Press, Release, Move) that actuates an enabled action.
using System;

namespace UnityEngine.InputSystem
{
    public enum InputActionPhase { Disabled, Waiting, Started, Performed, Canceled }

    public class InputAction
    {
        bool pressed;
        object value;
        int pressedFrame = -1, releasedFrame = -1;

        public InputAction(string name = null) => this.name = name;

        public string name { get; }
        public bool enabled { get; private set; }
        public event Action<CallbackContext> started, performed, canceled;

        public void Enable() => enabled = true;
        public void Disable() => enabled = false;
        public bool IsPressed() => pressed;
        public bool WasPressedThisFrame() => pressedFrame == Time.frameCount;
        public bool WasReleasedThisFrame() => releasedFrame == Time.frameCount;

        /// <summary>The device side: a button goes down.</summary>
        public void Press() => Actuate(1f, true);

        /// <summary>The device side: a button comes up.</summary>
        public void Release() => Actuate(null, false);

        /// <summary>The device side: a stick or pointer moves; back to zero ends the action.</summary>
        public void Move(Vector2 position) => Actuate(position, position.x != 0 || position.y != 0);

        void Actuate(object actuation, bool on) {
            if (!enabled) return;
            var was = pressed;
            pressed = on;
            value = on ? actuation : null;
            if (on && !was) {
                pressedFrame = Time.frameCount;
                started?.Invoke(new CallbackContext(InputActionPhase.Started, value));
            }
            if (on) performed?.Invoke(new CallbackContext(InputActionPhase.Performed, value));
            if (!on && was) {
                releasedFrame = Time.frameCount;
                canceled?.Invoke(new CallbackContext(InputActionPhase.Canceled, null));
            }
        }

        public readonly struct CallbackContext
        {
            readonly object value;

            internal CallbackContext(InputActionPhase phase, object value) {
                this.phase = phase;
                this.value = value;
            }

            public InputActionPhase phase { get; }
            public TValue ReadValue<TValue>() where TValue : struct => value is TValue read ? read : default;
        }
    }
}
