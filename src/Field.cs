using UnityEngine;

/// <summary>
/// Destroys any object that enters its trigger, the player included.
/// </summary>
public class Field : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D collision)
    {
        Destroy(collision.gameObject);
    }
}
