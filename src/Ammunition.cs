/*
 * Refill pickup: touching it while the player's shot is not full recharges PlayerShoot, and the
 * pickup then disables its collider and regrows over respawnTimer seconds, tinted growingColor,
 * until Respawn restores it. The timer t also holds the state: t equal to respawnTimer means
 * available, and any lower value means regrowing.
 */
using UnityEngine;

public class Ammunition : Pickup
{
    [SerializeField]
    float respawnTimer;
    float t;
    [SerializeField]
    Color growingColor;

    PlayerShoot ps;
    SpriteRenderer sr;

    /// <summary>
    /// Share of the regrowth done, used directly as the scale; e.g. respawnTimer 4 and t 1 give
    /// 0.25.
    /// </summary>
    public float RespawnProgress { get { return t / respawnTimer; } }

    public override void Start()
    {
        t = respawnTimer;
        sr = GetComponentInChildren<SpriteRenderer>();
    }

    public override void Update()
    {
        base.Update();

        if(t < respawnTimer)
        {
            t += Time.deltaTime;

            transform.localScale = new Vector3(RespawnProgress, RespawnProgress, RespawnProgress);

            sr.color = growingColor;

            if (t >= respawnTimer)
            {
                Respawn();
            }
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Only taken by the player, and only when the shot is not full, so a player with a full shot
        // leaves it in place.
        if (collision.tag == "Player" && !FindObjectOfType<PlayerShoot>().CanShoot)
        {
            FindObjectOfType<PlayerShoot>().Charge();

            GetComponent<Collider2D>().enabled = false;

            t = 0f;
        }
    }
    private void Respawn()
    {
        sr.color = Color.white;
        t = respawnTimer;
        GetComponent<Collider2D>().enabled = true;
    }
}
