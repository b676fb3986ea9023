/*
 * Player for the cave microgame. Update checks ground contact, picks one of four sprites from the
 * grounded and bulb states, and jumps on Space when grounded. FixedUpdate moves the player
 * horizontally, and touching a goal trigger enters that goal and gives the player the bulb.
 */
using UnityEngine;

namespace Microgames.TheCave
{
    public class TheCavePlayer : MonoBehaviour
    {
        [SerializeField] private float speed;
        [SerializeField] private float jumpForce;
        [SerializeField] private Vector3 startPosition;
        [SerializeField] private Rigidbody2D rb;
        [SerializeField] private LayerMask ground;
        
        [SerializeField] public CapsuleCollider2D col;
        private bool grounded;
        private bool gotBulb;

        [SerializeField] private Sprite groundedSprite;
        [SerializeField] private Sprite jumpSprite;
        [SerializeField] private Sprite bulbGroundedSprite;
        [SerializeField] private Sprite bulbJumpSprite;
        [SerializeField] private SpriteRenderer spriteRenderer;

        /// <summary>
        /// Called from the manager's OnBegin to restore the starting state.
        /// </summary>
        public void Initialize()
        {
            gameObject.SetActive(true);
            gotBulb = false;
            col.enabled = true;
            transform.position = startPosition;
        }
        
        void CheckGrounded()
        {
            // Casts down from the object's position for half the collider height plus 0.1, against
            // ground layers only; for example, a height of 2 gives a 1.1-unit ray.
            grounded = Physics2D.Raycast(transform.position, Vector2.down, col.size.y / 2 + 0.1f, ground);
        }

        void Update()
        {
            CheckGrounded();
            if (!gotBulb)
            {
                if (grounded)
                {
                    spriteRenderer.sprite = groundedSprite;
                }
                else
                {
                    spriteRenderer.sprite = jumpSprite;
                }
            }
            else
            {
                if (grounded)
                {
                    spriteRenderer.sprite = bulbGroundedSprite;
                }
                else
                {
                    spriteRenderer.sprite = bulbJumpSprite;
                }
            }
            // Only a grounded player can jump, so pressing Space in mid-air adds no force.
            if (Input.GetKeyDown(KeyCode.Space))
            {
                if (grounded)
                {
                    rb.AddForce(jumpForce * Vector2.up, ForceMode2D.Impulse);
                }
            }
            

        }

        public void FixedUpdate()
        {
            // Values run from -1 to 1; zero leaves both facing and position unchanged.
            float move = Input.GetAxis("Horizontal");
            if (move > 0)
            {
               spriteRenderer.flipX = false;
            }
            if (move < 0)
            {
                spriteRenderer.flipX = true;
            }
            if (move != 0)
            {
                // Inside FixedUpdate, Time.deltaTime returns the fixed step, so move 1, speed 5, a
                // step of 0.02 and game speed 1 give 0.1 units per step. The transform is moved
                // directly rather than through the rigidbody.
                transform.Translate(move * speed * Time.deltaTime* GameManager.Instance.Speed, 0, 0);
            }
        }

        void OnTriggerEnter2D(Collider2D other)
        {
            Debug.Log(other.tag);
            if (other.CompareTag("CaveGoal"))
            {
                other.GetComponent<TheCaveGoal>().Enter();
                // The bulb stays until Initialize clears it, so every later sprite uses the bulb
                // variants.
                gotBulb = true;
            }
        }
    }
}
