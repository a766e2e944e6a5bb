/*
 * Moves the camera each frame toward a followed target, shifted toward the mouse cursor, along the
 * player's direction of motion when the target is the player, by the active zone's accent points,
 * and by a timed shake offset. When following the player it also scales the orthographic size with
 * the player's speed, inside the zone's limits if a zone is set. Other scripts reach it through
 * the static instance, and shakes start through ShakeScreen and are then played out and ended by
 * HandleEffects on their own timer.
 */
using UnityEngine;

public class CamScript : MonoBehaviour
{
    public static CamScript instance;
    public static Vector2 CursorPosition;

    public Transform Target;
    public int ZAxis = -10;
    public float LerpSpeed = 5f;

    public float minOrthSize = 7f;
    public float maxOrthSize = 13f;

    public ZoneScript activeZone;

    [Range(1f, 20f)]
    public float shakeWeight = 5f;

    [Range(.5f, 10f)]
    public float ToCursorWeight = 1.5f;


    [Header("Effects")]
    public Effect currentEffect;

    public enum Effect
    {
        None,
        Shake
    }
    private float effectExitTime;
    private float dTime;
    private bool effectDampen;

    private void Awake()
    {
        // A second copy removes only this component, not its GameObject; the first one to wake
        // stays as instance.
        if (instance != null)
        {
            Destroy(this);
        }
        else
        {
            instance = this;
        }
        // Player and PlayerRB are looked up once here by tag, so a player object created later is
        // not picked up.
        GameObject playerObject = GameObject.FindGameObjectWithTag("Player");
        Player = playerObject != null ? playerObject.transform : null;
        if (Player != null)
        {
            PlayerRB = Player.GetComponent<Rigidbody2D>();
        }
        else
        {
            Debug.Log("CamScript: Could not find a player object. Make sure this is correct.");
        }
    }

    private Transform Player;
    private Rigidbody2D PlayerRB;
    /// <summary>
    /// Player speeds between these bounds map linearly onto the zoom range; speeds outside them map
    /// past its ends and are clamped in Update.
    /// </summary>
    private const float PLAYERMINBOUND = 3f;
    private const float PLAYERMAXBOUND = 11f;
    // Update is called once per frame
    public float desiredOrth;
    void Update()
    {
        Vector3 destination = Target != null ? Target.transform.position : Vector3.zero;
        // Viewport coordinates run 0 to 1, so subtracting 0.5 centres them; with weight 1.5 a
        // cursor at a screen edge shifts the camera 0.75 units that way.
        destination += (Camera.main.ScreenToViewportPoint(Input.mousePosition) - new Vector3(0.5f, 0.5f, 0.5f)) * ToCursorWeight;
        // Depth is set after the cursor offset so the viewport subtraction cannot move the camera
        // along z.
        destination.z = ZAxis;
        destination += HandleEffects();

        if (Target == Player)
        {
            // Adds a unit-length lead in the player's direction of motion; at rest the normalized
            // zero vector adds nothing.
            destination += (Vector3)Target.GetComponent<Rigidbody2D>().velocity.normalized;

        }

        if (activeZone != null)
        {
            for (int i = 0; i < activeZone.accents.Count; i++)
            {
                // Each accent is a point relative to the zone; adding its offset from the target
                // pulls the camera toward it, and several accents add their full offsets rather
                // than being averaged.
                destination += (activeZone.transform.position + (Vector3)(activeZone.accents[i]))-Target.transform.position;
            }
        }
        // Lerping by LerpSpeed*deltaTime closes a fraction of the gap each frame, e.g. 5*0.02 =
        // 10% at 50 fps, giving an eased follow.
        transform.position = Vector3.Lerp(transform.position, destination, LerpSpeed * Time.deltaTime);

        float minOrth = minOrthSize;
        float maxOrth = maxOrthSize;
        if (activeZone != null)
        {
            minOrth = activeZone.minOrthSize;
            maxOrth = activeZone.maxOrthSize;
        }
        if (Target == Player)
        {
            float playerSpeed = PlayerRB.velocity.magnitude;
            // Example with default sizes 7 and 13: speed 7 gives (7-3)/8 = 0.5 and desiredOrth
            // 0.5*6+7 = 10; speed 0 gives 4.75, which the clamp raises to 7.
            float dif = playerSpeed - PLAYERMINBOUND;
            dif /= (PLAYERMAXBOUND - PLAYERMINBOUND);
            desiredOrth = dif * (maxOrth - minOrth) + minOrth;
            // The upper clamp allows up to 5 past maxOrth, so very fast motion can zoom out beyond
            // the zone limit; a lerp factor of deltaTime alone makes the zoom change slowly.
            Camera.main.orthographicSize = Mathf.Lerp(Camera.main.orthographicSize, Mathf.Clamp(desiredOrth, minOrth, maxOrth + 5f), Time.deltaTime);
        }
    }

    /// <summary>
    /// Advances the effect timer, ends the effect once the timer passes effectExitTime, and returns
    /// the offset for the current effect.
    /// </summary>
    private Vector3 HandleEffects()
    {
        if (currentEffect != Effect.None)
        {
            dTime += Time.deltaTime;
            if (dTime > effectExitTime)
            {
                dTime = 0;
                currentEffect = Effect.None;
            }
        }
        switch (currentEffect)
        {
            case Effect.None:
                return Vector3.zero;
            case Effect.Shake:
                // With dampen, strength falls linearly to zero; e.g. weight 5 over 2 seconds has
                // radius 3.75 at 0.5 seconds.
                return Random.insideUnitSphere * (shakeWeight * (effectDampen ? (1 - dTime / effectExitTime) : 1));
            default:
                break;
        }
        return Vector3.zero;
    }

    /// <summary>
    /// Resetting dTime means a new call replaces any running shake rather than extending it.
    /// </summary>
    public void ShakeScreen(float _weight, float _time, bool dampen)
    {
        effectExitTime = _time;
        shakeWeight = _weight;
        currentEffect = Effect.Shake;
        dTime = 0;
        effectDampen = dampen;
    }

    public void ShakeScreen(float _weight, float _time)
    {
        ShakeScreen(_weight, _time, false);
    }
}
