/*
 * Follows the mouse in world space and tracks which bubbles its trigger overlaps; a left click
 * pops all of them at once.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.InputSystem;

namespace Microgames.Meditation
{
    public class MeditationCursor : MonoBehaviour
    {
        [SerializeField] private Camera cam;
        [SerializeField] private List<MeditationBubble> contactBubbles;
        void Update()
        {
            Vector3 pos = Input.mousePosition;
            Vector3 worldMousePosition = cam.ScreenToWorldPoint(pos);
            // Keeps its own z, so the converted point only changes x and y.
            transform.position = new Vector3(worldMousePosition.x, worldMousePosition.y, transform.position.z);
            
            if (Input.GetKeyDown(KeyCode.Mouse0))
            {
                foreach (var b in contactBubbles)
                {
                    b.Pop();
                }
                // The list is cleared after popping, so a bubble still under the cursor is not
                // popped again until it leaves and re-enters.
                contactBubbles.Clear();
            }
        }

        private void OnTriggerEnter2D(Collider2D other)
        {
            // The Contains check keeps each bubble in the list at most once.
            if (other.TryGetComponent(out MeditationBubble b) && !contactBubbles.Contains(b))
            {
                contactBubbles.Add(b);
            }
        }

        private void OnTriggerExit2D(Collider2D other)
        {
            if (other.TryGetComponent(out MeditationBubble b) && contactBubbles.Contains(b))
            {
                contactBubbles.Remove(b);
            }
        }
    }
}
