/*
 * A goal that starts active or inactive according to its setting; entering it sets a flag, which
 * the cave manager reads, and fires its event.
 */
using UnityEngine;
using UnityEngine.Events;

namespace Microgames.TheCave
{
    public class TheCaveGoal : MonoBehaviour
    {
        public bool entered;
        
        [SerializeField] private bool startEnabled;
        [SerializeField] private UnityEvent enteredEvent;

        public void Initialize()
        {
            gameObject.SetActive(startEnabled);
            entered = false;
        }

        public void Enter()
        {
            entered = true;
            enteredEvent?.Invoke();
        }
    }
}
