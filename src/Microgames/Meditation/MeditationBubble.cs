/*
 * A bubble that, once initialized, waits a random delay and then drifts toward a target. Pop hides
 * it and can play its sound. While it is unpopped, touching an object tagged Ghandi reports a hit
 * to the manager.
 */
using UnityEngine;

namespace Microgames.Meditation
{
    public class MeditationBubble : MonoBehaviour
    {
        [SerializeField] private Vector3 startPosition;
        [SerializeField] private MeditationManager manager;
        [SerializeField] private Transform target;
        [SerializeField] private float waitTime;
        [SerializeField] private float speed;
        [SerializeField] private SpriteRenderer spriteRenderer;

        private bool doMove;
    
        public bool HasBeenPopped { get; private set; }

        public void Initialize()
        {
            transform.position = startPosition;
            doMove = false;
            spriteRenderer.enabled = true;
            waitTime = Random.Range(0f, 1f);
            // For example, a roll of 4 at game speed 1.5 gives 6 units per second.
            speed = Random.Range(3f, 4.5f) * GameManager.Instance.Speed;
            HasBeenPopped = false;
            // Movement starts only when this delayed call sets doMove.
            Invoke(nameof(StartMove), waitTime);
        }

        public void SetStartPosition()
        {
            startPosition = transform.position;
        }

        void StartMove()
        {
            doMove = true;
        }
    

        public void Update()
        {
            // Moves at most speed times frame time each frame and stops exactly on the target
            // instead of overshooting it.
            if (doMove)
                transform.position = Vector3.MoveTowards(transform.position, target.position, speed * Time.deltaTime);
        }

        public void Pop(bool playSound = true)
        {
            if (playSound)
                GetComponent<AudioSource>().Play();
            // A popped bubble keeps moving, but it is hidden and no longer counts as a hit.
            HasBeenPopped = true;
            spriteRenderer.enabled = false;
        }

        void OnTriggerEnter2D(Collider2D other)
        {           
            if (other.CompareTag("Ghandi") && !HasBeenPopped)
            {
                manager.YouHitGhandi();
            }
        }
    }
}
