using System;
using UnityEngine.InputSystem;

/// <summary>
/// The class Unity generates from the project's input actions asset: the Player and QuickTime maps,
/// each action calling its interface method on started, performed and canceled.
/// </summary>
public class InputSystem_Actions
{
    public PlayerActions Player { get; } = new PlayerActions();
    public QuickTimeActions QuickTime { get; } = new QuickTimeActions();

    /// <summary>
    /// This turns on both maps. A map added later stays off unless it is added here too.
    /// </summary>
    public void Enable()
    {
        Player.Enable();
        QuickTime.Enable();
    }

    public void Disable()
    {
        Player.Disable();
        QuickTime.Disable();
    }

    /// <summary>
    /// Enable and Disable go over every action that Actions lists. An action missing from that list
    /// is never turned on or off.
    /// </summary>
    public abstract class ActionMap
    {
        /// <summary>
        /// The array is built anew on each read, so membership comes only from the overriding
        /// property.
        /// </summary>
        protected abstract InputAction[] Actions { get; }

        public void Enable() => Array.ForEach(Actions, action => action.Enable());
        public void Disable() => Array.ForEach(Actions, action => action.Disable());

        /// <summary>
        /// One callback serves all three phases, so the handler must read the context's phase to
        /// tell them apart. Nothing removes a subscription, so binding twice runs the handler twice
        /// per phase.
        /// </summary>
        protected static void Bind(InputAction action, Action<InputAction.CallbackContext> callback)
        {
            action.started += callback;
            action.performed += callback;
            action.canceled += callback;
        }
    }

    public class PlayerActions : ActionMap
    {
        public InputAction Move { get; } = new InputAction("Move");
        public InputAction Look { get; } = new InputAction("Look");
        public InputAction Attack { get; } = new InputAction("Attack");
        public InputAction Interact { get; } = new InputAction("Interact");
        public InputAction Crouch { get; } = new InputAction("Crouch");
        public InputAction Jump { get; } = new InputAction("Jump");
        public InputAction Previous { get; } = new InputAction("Previous");
        public InputAction Next { get; } = new InputAction("Next");
        public InputAction Sprint { get; } = new InputAction("Sprint");
        public InputAction RightGrapple { get; } = new InputAction("RightGrapple");
        /// <summary>
        /// The action's name has a space that the property and its callback do not.
        /// </summary>
        public InputAction Newaction { get; } = new InputAction("New action");

        protected override InputAction[] Actions => new[] { Move, Look, Attack, Interact, Crouch, Jump, Previous, Next, Sprint, RightGrapple, Newaction };

        /// <summary>
        /// Each call adds subscriptions without removing earlier ones. A null instance throws when
        /// the first method group is taken.
        /// </summary>
        public void SetCallbacks(IPlayerActions instance)
        {
            Bind(Move, instance.OnMove);
            Bind(Look, instance.OnLook);
            Bind(Attack, instance.OnAttack);
            Bind(Interact, instance.OnInteract);
            Bind(Crouch, instance.OnCrouch);
            Bind(Jump, instance.OnJump);
            Bind(Previous, instance.OnPrevious);
            Bind(Next, instance.OnNext);
            Bind(Sprint, instance.OnSprint);
            Bind(RightGrapple, instance.OnRightGrapple);
            Bind(Newaction, instance.OnNewaction);
        }
    }

    public class QuickTimeActions : ActionMap
    {
        public InputAction First { get; } = new InputAction("First");
        public InputAction Second { get; } = new InputAction("Second");
        public InputAction Third { get; } = new InputAction("Third");
        public InputAction Fourth { get; } = new InputAction("Fourth");
        public InputAction Analog { get; } = new InputAction("Analog");
        public InputAction Cancel { get; } = new InputAction("Cancel");

        protected override InputAction[] Actions => new[] { First, Second, Third, Fourth, Analog, Cancel };

        /// <summary>
        /// The same rules apply as for the Player map's SetCallbacks.
        /// </summary>
        public void SetCallbacks(IQuickTimeActions instance)
        {
            Bind(First, instance.OnFirst);
            Bind(Second, instance.OnSecond);
            Bind(Third, instance.OnThird);
            Bind(Fourth, instance.OnFourth);
            Bind(Analog, instance.OnAnalog);
            Bind(Cancel, instance.OnCancel);
        }
    }

    /// <summary>
    /// Every method here is called for started, performed and canceled alike.
    /// </summary>
    public interface IPlayerActions
    {
        void OnMove(InputAction.CallbackContext context);
        void OnLook(InputAction.CallbackContext context);
        void OnAttack(InputAction.CallbackContext context);
        void OnInteract(InputAction.CallbackContext context);
        void OnCrouch(InputAction.CallbackContext context);
        void OnJump(InputAction.CallbackContext context);
        void OnPrevious(InputAction.CallbackContext context);
        void OnNext(InputAction.CallbackContext context);
        void OnSprint(InputAction.CallbackContext context);
        void OnRightGrapple(InputAction.CallbackContext context);
        void OnNewaction(InputAction.CallbackContext context);
    }

    public interface IQuickTimeActions
    {
        void OnFirst(InputAction.CallbackContext context);
        void OnSecond(InputAction.CallbackContext context);
        void OnThird(InputAction.CallbackContext context);
        void OnFourth(InputAction.CallbackContext context);
        void OnAnalog(InputAction.CallbackContext context);
        void OnCancel(InputAction.CallbackContext context);
    }
}
