/*
 * Button that counts as pressed while anything rests on it: onButton lists the objects that
 * started touching, and the press clears only when the last of them leaves.
 */
using System.Collections.Generic;
using UnityEngine;

public class ButtonBehavior : TriggerBehavior
{
    float originalYScale;

    List<GameObject> onButton;

    public override void Start()
    {
        base.Start();

        originalYScale = transform.localScale.y;

        onButton = new List<GameObject>();
    }

    public override void Update()
    {
        base.Update();

        for (int i = 0; i < onButton.Count; i++)
        {
            // Dead object, remove
            if(onButton[i] == null)
            {
                onButton.RemoveAt(i);
                // Stops at the first removal so the loop index never skips an entry; any further
                // dead objects are purged on later frames.
                break;
            }
        }
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        onButton.Add(collision.gameObject);
    }

    private void OnCollisionStay2D(Collision2D collision)
    {
        isPressed = true;
    }

    private void OnCollisionExit2D(Collision2D collision)
    {
        onButton.Remove(collision.gameObject);

        if (onButton.Count == 0)
            isPressed = false;
    }
}
