using UnityEngine;

public class PlatformTrigger : ObjectTrigger
{
    public bool originalState;
    // Start is called before the first frame update
    public override void Start()
    {
        // The starting visibility is the reference: Active inverts it and InActive restores it.
        originalState = GetComponent<Renderer>().enabled;
        base.Start();
    }

    // Update is called once per frame
    public override void Update()
    {
        base.Update();
    }

    public override void Active()
    {
        GetComponent<Renderer>().enabled = !originalState;
        // The collider follows the renderer, so a hidden platform cannot be stood on.
        GetComponent<BoxCollider2D>().enabled = !originalState;
    }

    public override void InActive()
    {
        GetComponent<Renderer>().enabled = originalState;
        GetComponent<BoxCollider2D>().enabled = originalState;
    }
}
