/*
 * Start caches this object's Rigidbody2D in rb, which stays null until then.
 */
using UnityEngine;

public class Projectile : MonoBehaviour
{
    [SerializeField] protected float speed;
    protected Rigidbody2D rb;
    public Vector3 Move;
    public virtual void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        
    }
}
