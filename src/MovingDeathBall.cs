/*
 * Moves a hazard along one axis at constant speed, reversing whenever it hits anything not tagged
 * "Player"; Update rewrites velocity each frame from the direction flag.
 */
using UnityEngine;

public class MovingDeathBall : DeathBall
{
    [SerializeField] private float speed;
    [SerializeField] private bool isHorizontal;
    /// <summary>
    /// Starts false, so the first movement is left or down.
    /// </summary>
    bool travelingPositive;
    Rigidbody2D rb;
    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {
        if (isHorizontal)
        {
            rb.velocity = speed * new Vector2(travelingPositive ? 1 : -1, 0);
        }
        else
        {
            rb.velocity = speed * new Vector2(0, travelingPositive ? 1 : -1);
        }
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag != "Player")
        {
            // A player contact leaves the direction unchanged.
            travelingPositive = !travelingPositive;
        }
        
    }
}
