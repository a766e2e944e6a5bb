/*
 * Pushed once along Move times speed at Start, then left to physics to fly and bounce.
 */
using UnityEngine;

public class BouncyProjectile : Projectile
{
    public override void Start()
    {
        base.Start();

        rb.AddForce(Move * speed);
    }

    private void Update()
    {
    }
}
