using UnityEngine;

/// <summary>
/// Kills the player; any other object that enters its trigger is destroyed.
/// </summary>
public class Field : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            collision.GetComponent<PlayerInfo>().Die();
        }
        else
        {
            Destroy(collision.gameObject);
        }
    }
}
