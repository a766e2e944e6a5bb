/*
 * Turns changes of isActive into single calls: each Update compares it with last frame's value,
 * calling Active on a rise and InActive on a fall.
 */
using UnityEngine;

public class ObjectTrigger : MonoBehaviour, ITriggerable
{
    [SerializeField] public bool isActive;
    [SerializeField] public bool wasActive;

    public bool IsActive
    {
        get
        {
            return isActive;
        }
        set
        {
            isActive = value;
        }
    }
    public virtual void Start()
    {
        isActive = false;
        wasActive = isActive;
    }

    public virtual void Update()
    {
        if (isActive && !wasActive)
        {

            Active();
        }
        else if (!isActive && wasActive)
        {

            InActive();
        }
        // Recorded after the checks so each change fires only once.
        wasActive = isActive;
    }

    public virtual void Active()
    {
    }

    public virtual void InActive()
    {
    }
}
