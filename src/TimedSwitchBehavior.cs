/*
 * Switch that stays pressed for time seconds after the last qualifying hit: Update counts currTime
 * down while pressed and releases at zero, and each new hit restarts the count.
 */
using UnityEngine;

public class TimedSwitchBehavior : TriggerBehavior
{

    [SerializeField]
    protected float time;
    protected float currTime;
    // Start is called before the first frame update
    public override void Start()
    {
        base.Start();
        currTime = time;
    }

    // Update is called once per frame
    public override void Update()
    {
        base.Update();

        if(isPressed)
        {
            currTime -= Time.deltaTime;
        }

        Debug.Log(currTime);

        if (currTime <= 0)
        {
            isPressed = false;
        }
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        // Counts only hits whose top, position plus renderer height, is above the switch's pivot,
        // so the colliding object needs a Renderer.
        if (((collision.transform.position.y + collision.gameObject.GetComponent<Renderer>().bounds.size.y) > this.transform.position.y))
        {
            isPressed = true;
            currTime = time;
        }
           

    }
}
