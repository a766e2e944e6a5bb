/*
 * Pushed once along Move at Start, then frozen in place by its first collision.
 */
using UnityEngine;

public class StickyProjectile : Projectile
{
    public override void Start()
    {
        base.Start();

        rb.AddForce(Move * speed);
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        rb.constraints = RigidbodyConstraints2D.FreezePosition;
    }
}
