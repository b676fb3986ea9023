/*
 * Handles one sheddable piece. Initialize restores its start pose, makes it static and sets a
 * speed-scaled health. Each Hit shakes the piece, plays a sound and lowers health. At zero health
 * the piece turns physical, is flung in a random direction and reports HasBeenShed.
 */
using DG.Tweening;
using UnityEngine;

public class SheddingPiece : MonoBehaviour
{
    [SerializeField] private Vector3 startPos;
    [SerializeField] private Collider2D col;
    [SerializeField] private Rigidbody2D rb;
    [SerializeField] private int health;

    [SerializeField] private AudioClip hitClip, shedClip;
    [SerializeField] private AudioSource audioSource;
    
    [field: SerializeField] public bool HasBeenShed { get; private set; }

    private Tween shakeTween;

    // Start is called before the first frame update
    void Start()
    {
        gameObject.tag = "SheddingPiece";

        audioSource = GetComponent<AudioSource>();
    }

    private void IsStatic(bool isStatic)
    {
        col.enabled = isStatic;
        // A static piece keeps its collider to take hits and ignores gravity; a loose piece loses
        // its collider and falls.
        rb.gravityScale = isStatic ? 0f : 1f;
    }

    public void Initialize()
    {
        audioSource.clip = hitClip;

        HasBeenShed = false;
        transform.position = startPos;
        transform.rotation = Quaternion.identity;
        IsStatic(true);

        // Integer Random.Range gives 7 to 9. At Speed 1 the result is 7 to 10 hits (for example
        // 9/0.9 floored is 10); at Speed 2 it is only 3 or 4.
        health = Mathf.FloorToInt(Random.Range(7, 10) / (GameManager.Instance.Speed - 0.1f));
    }

    public void Hit()
    {
        if (HasBeenShed) return;

        if (shakeTween != null)
        {
            shakeTween.Kill();
            // Snaps the piece back before restarting the shake so that a killed shake does not
            // leave it offset.
            transform.position = startPos;
        }

        shakeTween = transform.DOShakePosition(0.2f, 0.2f);


        audioSource.Play();

        health--;
        if (health <= 0)
        {
            Shed();
        }
    }

    private void Shed()
    {
        audioSource.clip = shedClip;
        shakeTween.Kill();


        audioSource.Play();

        IsStatic(false);
        HasBeenShed = true;


        var forcedir = Random.insideUnitCircle;
        rb.AddForce(forcedir * 50, ForceMode2D.Impulse);
        rb.AddTorque(forcedir.magnitude * -500);
    }
}
