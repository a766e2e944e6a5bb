/*
 * Flies straight at Move times speed, re-set on each physics step, and is destroyed on its first
 * collision.
 */
using UnityEngine;

public class LinearProjectile : Projectile
{
    public override void Start()
    {
        base.Start();
    }

    private void FixedUpdate()
    {
        rb.velocity = Move * speed;
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        Destroy(gameObject);
    }
}
