/*
 * A ScriptableObject that owns the generated input actions and receives their callbacks for the
 * Player and QuickTime maps. It forwards each callback to a matching InputData wrapper, which
 * stores the value and notifies subscribers. Initialize must run first: it creates the actions,
 * builds every wrapper and leaves the Player map on and the QuickTime map off. EnablePlayerActions
 * and EnableQuickTimeActions switch between the two maps, each one turning the other off, and the
 * two flags record which map is on.
 */
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;

namespace InputSystem {
    public class InputReader : ScriptableObject, InputSystem_Actions.IPlayerActions, InputSystem_Actions.IQuickTimeActions
    {
        /// <summary>
        /// Created by Initialize only when null and reused on later calls; callbacks are bound only
        /// at creation.
        /// </summary>
        public InputSystem_Actions inputActions;
        /// <summary>
        /// These flags track which map was last switched on by the Enable*Actions methods; Enable
        /// and Disable below do not update them.
        /// </summary>
        [field: SerializeField] public bool PlayerActionActive { get; private set; }
        [field: SerializeField] public bool QuickTimeActionActive { get; private set; }

        public Vector2InputData Move;
        public Vector2InputData Look;
        public BoolInputData Jump;
        public BoolInputData Sprint;
        public BoolInputData Crouch;
        public BoolInputData Attack;
        public BoolInputData Interact;
        public BoolInputData RightGrapple;

        public BoolInputData First;
        public BoolInputData Second;
        public BoolInputData Third;
        public BoolInputData Fourth;
        public Vector2InputData Analog;
        public BoolInputData Cancel;

        #region Processors

        public void EnablePlayerActions() {
            // Enables every map of the asset first; the following lines then switch the QuickTime
            // map off, leaving Player on.
            Enable();
            inputActions.Player.Enable();
            PlayerActionActive = true;
        
            DisableQuickTimeActions();
        }

        void DisablePlayerActions() {
            inputActions.Player.Disable();
            PlayerActionActive = false;
        }
    
        public void EnableQuickTimeActions() {
            // Same pattern reversed: every map is switched on, then the Player map is switched
            // off.
            Enable();
            inputActions.QuickTime.Enable();
            QuickTimeActionActive = true;
        
            DisablePlayerActions();
        }

        void DisableQuickTimeActions() {
            inputActions.QuickTime.Disable();
            QuickTimeActionActive = false;
        }

        #endregion

        #region Interaktions to Input Data
    
        public void Initialize() {
            if (inputActions == null) {
                inputActions = new InputSystem_Actions();
                // Both maps send their callbacks to this object, which is why it implements both
                // callback interfaces.
                inputActions.Player.SetCallbacks(this);
                inputActions.QuickTime.SetCallbacks(this);
            }

            // Wrappers are rebuilt on every call, so handlers subscribed to earlier wrapper
            // instances stop receiving input after a second Initialize.
            Move = new Vector2InputData { InputAction = inputActions.Player.Move };
            Look = new Vector2InputData { InputAction = inputActions.Player.Look };
        
            Jump = new BoolInputData { InputAction = inputActions.Player.Jump };
            Sprint = new BoolInputData { InputAction = inputActions.Player.Sprint };
            Crouch = new BoolInputData { InputAction = inputActions.Player.Crouch };
            Attack = new BoolInputData { InputAction = inputActions.Player.Attack };
            Interact = new BoolInputData { InputAction = inputActions.Player.Interact };
            RightGrapple = new BoolInputData { InputAction = inputActions.Player.RightGrapple };

            First = new BoolInputData { InputAction = inputActions.QuickTime.First };
            Second = new BoolInputData { InputAction = inputActions.QuickTime.Second };
            Third = new BoolInputData { InputAction = inputActions.QuickTime.Third };
            Fourth = new BoolInputData { InputAction = inputActions.QuickTime.Fourth };
            Analog = new Vector2InputData { InputAction = inputActions.QuickTime.Analog };
            Cancel = new BoolInputData { InputAction = inputActions.QuickTime.Cancel };
        
            // Switches all maps on before EnablePlayerActions narrows them so that QuickTime is
            // off.
            inputActions.Enable();
        
            EnablePlayerActions();
        }

        public void Enable() {
            // Enables every map at once without touching the active flags.
            inputActions.Enable();
        }

        public void Disable() {
            inputActions.Disable();
        }

        /// <summary>
        /// Receives the callback but does nothing with it.
        /// </summary>
        public void OnPrevious(InputAction.CallbackContext context) {
        }

        public void OnNext(InputAction.CallbackContext context) {
        }

        /// <summary>
        /// Returns the last value stored by the Move wrapper, which is updated on each Move
        /// callback.
        /// </summary>
        public Vector2 Direction => Move.Value;

        #endregion

        #region PlayerActionInterference

        /// <summary>
        /// Each handler passes the context to the wrapper built for that action in Initialize,
        /// which stores the value and fires its event.
        /// </summary>
        public void OnMove(InputAction.CallbackContext context) => Move.Trigger(context);
        public void OnJump(InputAction.CallbackContext context) => Jump.Trigger(context);
        public void OnLook(InputAction.CallbackContext context) => Look.Trigger(context);
        public void OnAttack(InputAction.CallbackContext context) => Attack.Trigger(context);
        public void OnInteract(InputAction.CallbackContext context) => Interact.Trigger(context);
        public void OnCrouch(InputAction.CallbackContext context) => Crouch.Trigger(context);
        public void OnSprint(InputAction.CallbackContext context) => Sprint.Trigger(context);
        public void OnRightGrapple(InputAction.CallbackContext context) => RightGrapple.Trigger(context);
        public void OnNewaction(InputAction.CallbackContext context) { }

        #endregion

        #region QuickTimeActionInterference

        /// <summary>
        /// QuickTime map callbacks, forwarded in the same way to the wrappers bound to QuickTime
        /// actions.
        /// </summary>
        public void OnFirst(InputAction.CallbackContext context) => First.Trigger(context);
        public void OnSecond(InputAction.CallbackContext context) => Second.Trigger(context);
        public void OnThird(InputAction.CallbackContext context) => Third.Trigger(context);
        public void OnFourth(InputAction.CallbackContext context) => Fourth.Trigger(context);
        public void OnAnalog(InputAction.CallbackContext context) => Analog.Trigger(context);

        #endregion

        /// <summary>
        /// Cancel is bound to the QuickTime map in Initialize and is forwarded like the other
        /// callbacks.
        /// </summary>
        public void OnCancel(InputAction.CallbackContext context) => Cancel.Trigger(context);
    }
}
