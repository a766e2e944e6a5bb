/*
 * Mirrors its button state onto the linked object's ObjectTrigger, activating it while pressed and
 * deactivating it on release.
 */
using UnityEngine;

public class TriggerButton : ButtonBehavior
{
    public GameObject linkedObject;

    public override void Start()
    {
        base.Start();
       
    }

    public override void Update()
    {
        base.Update();

        // IsActive is written only when it changes; linkedObject must carry an ObjectTrigger.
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
