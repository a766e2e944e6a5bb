/*
 * Drives the linked ObjectTrigger from the timed switch, so the linked object stays active for
 * time seconds after the last hit.
 */
using UnityEngine;

public class TriggerTimedSwitch : TimedSwitchBehavior
{
    public GameObject linkedObject;


    public override void Start()
    {
        base.Start();
    }

    public override void Update()
    {
        // The countdown runs first, so a release is passed on in the same frame.
        base.Update();

        Debug.Log(currTime);
        if (isPressed && !linkedObject.GetComponent<ObjectTrigger>().IsActive)
        {
            linkedObject.GetComponent<ObjectTrigger>().IsActive = true;
        }
        else if (!isPressed && linkedObject.GetComponent<ObjectTrigger>().IsActive)
        {
            linkedObject.GetComponent<ObjectTrigger>().IsActive = false;
        }
    }
}
