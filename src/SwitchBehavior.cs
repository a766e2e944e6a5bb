using UnityEngine;

public class SwitchBehavior : TriggerBehavior
{
    // Start is called before the first frame update
    public override void Start()
    {
        base.Start();
        
    }

    // Update is called once per frame
    public override void Update()
    {
        base.Update();
        
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        // Only ever sets isPressed; nothing in this class releases it.
        isPressed = true;
    }
}
