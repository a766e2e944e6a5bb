/*
 * Toggles a platform between solid and passable every StateCD seconds. While solid, its box
 * collider is on, the sprite is opaque and the child circle colliders are off; while passable, the
 * sprite fades to 20% opacity and the child circles are on.
 */
using UnityEngine;

public class DeathPlatform : MonoBehaviour
{
    public bool State;
    public BoxCollider2D Collider;
    public SpriteRenderer PlatformRenderer;
    private CircleCollider2D[] cols;
    public float StateCD = 2f;
    public float dTime = 0f;
    // Start is called before the first frame update
    void Start()
    {
        if (Collider == null) { Collider = GetComponent<BoxCollider2D>(); }
        cols = GetComponentsInChildren<CircleCollider2D>();
    }

    // Update is called once per frame
    void Update()
    {
        dTime += Time.deltaTime;
        if (dTime > StateCD)
        {
            dTime = 0;
            State = !State;
        }
        Collider.enabled = State;
        Color disableColor = Color.white;
        disableColor.a = .2f;
        PlatformRenderer.color = State ? Color.white : disableColor;
        for (int i = 0; i < cols.Length; i++)
        {
            cols[i].enabled = !State;
        }
    }
}
