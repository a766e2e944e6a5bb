using UnityEngine;

/// <summary>
/// Marks the last checkpoint touched by the player as active and saves its position for respawn.
/// </summary>
[RequireComponent(typeof(BoxCollider2D))]
public class CheckpointScript : MonoBehaviour
{
    private BoxCollider2D col;
    public static CheckpointScript active;

    private Animator myAnim;
    
    // Start is called before the first frame update
    void Start()
    {
        col = GetComponent<BoxCollider2D>();
        myAnim = GetComponent<Animator>();
        col.isTrigger = true;
    }

    // Update is called once per frame
    void Update()
    {
        // Only the static active checkpoint shows State true, so touching a new one turns the old
        // one off.
        myAnim.SetBool("State", active == this);
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            GameManager.instance.QuickSave(transform.position);
            active = this;
        }
    }
}
