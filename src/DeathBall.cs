/*
 * Kills the player on trigger contact and destroys any other object that enters.
 */
using UnityEngine;

public class DeathBall : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Player")
        {
            other.GetComponent<PlayerInfo>().Die();
        }
        else
        {
            Destroy(other.gameObject);
        }
    }
}
