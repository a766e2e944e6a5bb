using UnityEngine;

public class DoorTrigger : ObjectTrigger
{
    [SerializeField]
    float distanceToMove;

    float originalYTransform;

    // Start is called before the first frame update
    public override void Start()
    {
        base.Start();

        // Recorded once, so InActive always returns the door to this height.
        originalYTransform = transform.position.y;
    }

    // Update is called once per frame
    public override void Update()
    {
        base.Update();
    }

    public override void Active()
    {
        // Moves relative to the current height, so each call adds distanceToMove again.
        transform.position = new Vector3(transform.position.x, transform.position.y + distanceToMove, transform.position.z);

    }

    public override void InActive()
    {
        transform.position = new Vector3(transform.position.x, originalYTransform, transform.position.z);
    }
}
