/*
 * Base for buttons and switches: subclasses set isPressed, and Update swaps the SpriteRenderer
 * between onSprite and offSprite to match. Overrides must call the base Start and Update to keep
 * the player lookup and the sprite swap.
 */
using UnityEngine;

public class TriggerBehavior : MonoBehaviour
{
    [SerializeField]
    protected bool isPressed;

    protected GameObject player;

    public bool IsPressed { get { return isPressed; } set { isPressed = value; } }

    [SerializeField]
    private Sprite onSprite;
    [SerializeField]
    private Sprite offSprite;

    Sprite sprite;

    // Start is called before the first frame update
    public virtual void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        sprite = GetComponent<SpriteRenderer>().sprite;
    }

    // Update is called once per frame
    public virtual void Update()
    {
        // Swaps only when the current sprite is the opposite one, so a renderer showing neither
        // sprite is left alone.
        if (isPressed && GetComponent<SpriteRenderer>().sprite == offSprite)
        {
            GetComponent<SpriteRenderer>().sprite = onSprite;
        }
        else if (!isPressed && GetComponent<SpriteRenderer>().sprite == onSprite)
        {
            GetComponent<SpriteRenderer>().sprite = offSprite;
        }
    }
}
