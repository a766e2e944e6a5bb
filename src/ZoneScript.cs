/*
 * Claims the camera's active-zone slot for a rectangle of the given size centred on this object
 * while the player is inside it, and gives the slot up when the player leaves. With overlapping
 * zones, whichever one updates last in a frame holds the slot.
 */
using System.Collections.Generic;
using UnityEngine;

public class ZoneScript : MonoBehaviour
{
    public Vector2 size;
    public float minOrthSize;
    public float maxOrthSize;

    public List<Vector2> accents;

    GameObject myPlayer;

    // Update is called once per frame
    void Update()
    {
        Vector2 pos = transform.position;
        // E.g. position (0,0) and size (10,4) give corners (-5,2) and (5,-2); the tests are
        // strict, so a player exactly on an edge counts as outside.
        Vector2 topLeft = pos + new Vector2(-size.x / 2, size.y / 2);
        Vector2 bottomRight = pos + new Vector2(size.x / 2, -size.y / 2);

        if (player != null)
        {
            Vector2 playerPos = player.transform.position;

            // Player is in the zone
            if (playerPos.x > topLeft.x && playerPos.y > bottomRight.y && playerPos.x < bottomRight.x && playerPos.y < topLeft.y)
            {
                CamScript.instance.activeZone = this;
            }
            else
            {
                // Player was in the zone, but left. Remove self from camera manager.
                if (CamScript.instance.activeZone == this)
                    CamScript.instance.activeZone = null;
            }
        }
    }

    /// <summary>
    /// Finds the player by tag on first use and again whenever the cached object is gone.
    /// </summary>
    public GameObject player
    {
        get
        {
            if (myPlayer == null)
            {
                myPlayer = GameObject.FindGameObjectWithTag("Player");
            }
            return myPlayer;
        }
    }

    private void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.red;
        // The colour is copied so only its alpha is lowered, giving a faint red box; accents are
        // drawn as yellow spheres at offsets from the position.
        Color color = Gizmos.color;
        color.a = 0.1f;
        Gizmos.color = color;
        Gizmos.DrawCube(transform.position, size);

        Gizmos.color = Color.yellow;
        for (int i = 0; i < accents.Count; i++)
        {
            Gizmos.DrawSphere((Vector2)transform.position + accents[i], 0.3f);
        }
    }
}
