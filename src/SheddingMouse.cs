/*
 * Each frame, moves this object to the mouse's world position at depth -2. It hits any
 * SheddingPiece-tagged collider that its trigger enters.
 */
using UnityEngine;

public class SheddingMouse : MonoBehaviour
{
    [SerializeField] private Camera cam;

    void Update()
    {
        var mousePos = Input.mousePosition;
        var calcMousePos = cam.ScreenToWorldPoint(mousePos);
        transform.position = new Vector3(calcMousePos.x, calcMousePos.y, -2f);
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("SheddingPiece"))
        {
            other.GetComponent<SheddingPiece>().Hit();
        }
    }
}
