/*
 * Holds two player components: PlayerInfo, which marks the player dead and hands off to
 * GameManager's death handling, and PlayerMotor, which reads movement and jump input in Update,
 * applies horizontal speed in FixedUpdate, and picks and flips the Spine animation. Jumping needs
 * a ground check, and falling below LevelDat's minimum height kills the player.
 */
using UnityEngine;
using Spine.Unity;

public class PlayerInfo : MonoBehaviour
{
    public bool dead;

    public void Die()
    {
        dead = true;
        GameManager.instance.PlayerDeath();
    }
}

public class PlayerMotor : MonoBehaviour
{
    [SerializeField]
    private float speed;
    [SerializeField]
    private float jumpSpeed;
    [SerializeField]
    private float distToGround;
    [SerializeField]
    private float radius;
    Rigidbody2D rb;
    [SerializeField]
    private bool grounded;
    [SerializeField]
    private LayerMask ground;

    private SkeletonAnimation myAnim;

    [HideInInspector]
    public float velocityForgiveness;

    float gravityDefault;

    float x, y, lastY; bool jumping;

    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        gravityDefault = rb.gravityScale;
        myAnim = GetComponent<SkeletonAnimation>();
    }

    // Update is called once per frame
    void Update()
    {
        x = Input.GetAxisRaw("Horizontal");
        y = Input.GetAxisRaw("Vertical");
        // A jump fires on the frame vertical input first rises above zero, or on a Jump button
        // press; lastY is stored at the end of Update to catch that edge, so holding up does not
        // repeat jumps.
        jumping = (y > 0 && lastY <= 0) || Input.GetButtonDown("Jump");
        // A zero-distance circle cast works as an overlap test at distToGround below the pivot
        // against the ground layer.
        grounded = Physics2D.CircleCast(new Vector2(transform.position.x, transform.position.y - distToGround), radius, Vector2.zero, 0, ground);
        if (velocityForgiveness > 0)
        {
            velocityForgiveness -= Time.deltaTime;
            // Gravity stays off while forgiveness is 1 or more and ramps back in below that, e.g.
            // 0.25 gives 75% of the default; the last decrement takes t below zero, which Lerp
            // clamps to restore the full default.
            rb.gravityScale = Mathf.Lerp(gravityDefault, 0f, velocityForgiveness);
        }
        if (jumping)
        {

            if (grounded)
            {
                // Clearing grounded makes UpdateAnims show the airborne clip on the jump frame
                // itself.
                grounded = false;
                rb.velocity = new Vector2(rb.velocity.x, jumpSpeed);
            }
        }
        UpdateAnims();
        lastY = y;
        if(transform.position.y<LevelDat.instance.minYBound)
        {
            GetComponent<PlayerInfo>().Die();
        }
    }


    private void FixedUpdate()
    {
        // Horizontal velocity is replaced every physics step rather than added to, so any sideways
        // push lasts only until the next step.
        rb.velocity = new Vector2(x * speed, rb.velocity.y);
        Debug.DrawRay(transform.position, Vector2.down * radius);
    }

    private void UpdateAnims()
    {
        Vector3 scale = this.transform.localScale;
        if (x < 0)
        {
            // Flipping the sign of the x scale mirrors the sprite while keeping its size; with no
            // input the last facing is kept.
            scale.x = Mathf.Abs(scale.x) * -1;
        }
        else if (x > 0)
        {
            scale.x = Mathf.Abs(scale.x);
        }
        this.transform.localScale = scale;

        // Ground clips loop; otherwise a non-looping airborne clip is set.
        if (grounded && !jumping)
        {
            myAnim.loop = true;
            if (Mathf.Abs(x) > .1f)
            {
                myAnim.AnimationName = "walk";
            }
            else
            {
                myAnim.AnimationName = "idle_0";
            }
        }
        else
        {
            if (rb.velocity.y > 0)
            {
                myAnim.loop = false;
                myAnim.AnimationName = "descend";
            }
            else
            {
                myAnim.loop = false;
                myAnim.AnimationName = "descend";
            }
        }
    }

}
