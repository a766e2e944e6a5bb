/*
 * Activates the linked object's ObjectTrigger once the switch is pressed; nothing here ever
 * deactivates it.
 */
using UnityEngine;

public class TriggerSwitch : SwitchBehavior
{
    public GameObject linkedObject;
    public override void Start()
    {
        base.Start();
    }

    public override void Update()
    {
        base.Update();
        if (isPressed && !linkedObject.GetComponent<ObjectTrigger>().IsActive)
        {
            linkedObject.GetComponent<ObjectTrigger>().IsActive = true;
        }
     
    }
}
