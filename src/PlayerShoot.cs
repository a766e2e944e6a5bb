/*
 * Handles the player's shot: t counts up to ammoTimer as the charge, firing spawns the selected
 * projectile toward the mouse, and teleporting moves the player to that projectile and empties the
 * charge. Only one projectile exists at a time, because a new shot destroys the previous one, and
 * firing itself does not spend the charge. SwitchTool picks the projectile type and skips types
 * the level data forbids, while Charge lets pickups refill the charge at once. flashed makes the
 * "full" animation trigger fire once per recharge.
 */
using UnityEngine;

public class PlayerShoot : MonoBehaviour
{
    [HideInInspector]
    public enum Projectiles
    {
        Linear = 0,
        Bouncy = 1,
        Sticky = 2
    }

    [SerializeField]
    GameObject[] projectilePrefabs;
    [SerializeField]
    Projectiles projectileSelected;
    Transform shotOrigin;
    [SerializeField]
    float shakeOnShoot;
    [SerializeField]
    float velocityForgiveness;
    [SerializeField]
    GameObject tpParticlesIn;
    [SerializeField]
    GameObject tpParticlesOut;
    [SerializeField]
    float distToHead;
    [SerializeField]
    float ammoTimer;
    float t = 0f;

    [SerializeField]
    private Animator anim;
    private bool flashed;

    [HideInInspector]
    public Projectile activeProjectile;

    public Projectiles ProjectileSelected { get { return projectileSelected; } set { projectileSelected = value; } }
    /// <summary>
    /// True only once Update has clamped t to exactly ammoTimer, which happens the frame after t
    /// passes it.
    /// </summary>
    public bool CanShoot { get { return t == ammoTimer; } }
    /// <summary>
    /// Charge fraction from 0 to 1, read by the UI recharge bar.
    /// </summary>
    public float Recharge { get { return t / ammoTimer; } }

    private void Start()
    {
        // Steps once from the serialized selection through the level-data filters, so the starting
        // type is the one after projectileSelected.
        SwitchTool(1);
        shotOrigin = transform.GetChild(0);
    }

    private void Update()
    {
        if (t < ammoTimer)
        {
            t += Time.deltaTime;
        }
        else
        {
            t = ammoTimer;
            if (!flashed)
            {
                anim.SetTrigger("full");
                flashed = true;
            }
        }

        if(Input.GetButtonDown("Fire1") && CanShoot)
        {
            if (activeProjectile != null)
                Destroy(activeProjectile.gameObject);
            Fire();
        }

        if(Input.GetButtonDown("Fire2"))
        {
            if (activeProjectile != null)
                Teleport();
        }
    }
    public void Charge()
    {
        t = ammoTimer;
        anim.SetTrigger("full");
        // Marked as flashed so Update does not fire the trigger a second time.
        flashed = true;
    }

    private void Fire()
    {
        Camera.main.GetComponent<CamScript>().ShakeScreen(shakeOnShoot, .15f, true);

        // Places the origin one unit from the head point, distToHead above the pivot, toward the
        // mouse, so every shot leaves from the same radius.
        shotOrigin.position = ((Vector2)Camera.main.ScreenToWorldPoint(Input.mousePosition) - new Vector2(transform.position.x, transform.position.y + distToHead)).normalized + new Vector2(transform.position.x, transform.position.y + distToHead);

        Projectile p = Instantiate(projectilePrefabs[(int)projectileSelected], shotOrigin.position, Quaternion.identity).GetComponent<Projectile>();
        p.transform.position = shotOrigin.position;
        // In the x-y plane this has length one, the direction from the head point to the origin,
        // which the projectile types scale by speed.
        p.Move = shotOrigin.position - new Vector3(transform.position.x, transform.position.y + distToHead, transform.position.z);

        LevelDat.instance.CurShot++;

        activeProjectile = p;
    }

    private void Teleport()
    {
        Camera.main.GetComponent<CamScript>().ShakeScreen(shakeOnShoot * 10f, .15f, true);

        Instantiate(tpParticlesIn, transform.position, Quaternion.identity);

        transform.position = activeProjectile.transform.position;

        Destroy(activeProjectile.gameObject);

        // Teleporting is what spends the charge; flashed is cleared so the full trigger fires
        // again once t refills.
        t = 0;

        Instantiate(tpParticlesOut, transform.position, Quaternion.identity);

        GetComponent<Rigidbody2D>().velocity = Vector2.zero;

        GetComponent<PlayerMotor>().velocityForgiveness = velocityForgiveness;

        flashed = false;
    }

    public void SwitchTool(int d)
    {
        // Add a d
        int newRawIndex = (int)projectileSelected;
        newRawIndex += d;

        // Cycle
        newRawIndex = Cycle((int)Projectiles.Linear, (int)Projectiles.Sticky, newRawIndex);

        LevelDat Dat = LevelDat.instance;

        // Null case
        if (!Dat.CanUseSticky && !Dat.CanUseNorm && !Dat.CanUseBouncy)
        {
            Debug.Log("You've intentionally set up the leveldata to not allow any bullet type. This breaks a lot of stuff so don't do that.");
        }
        else
        {
            // Enable filters
            if (!Dat.CanUseNorm && newRawIndex == (int)Projectiles.Linear)
            {
                if (Dat.CanUseBouncy)
                {
                    newRawIndex = (int)Projectiles.Bouncy;
                }
                else
                {
                    newRawIndex = (int)Projectiles.Sticky;
                }
            }
            if (!Dat.CanUseBouncy && newRawIndex == (int)Projectiles.Bouncy)
            {
                if (Dat.CanUseNorm)
                {
                    newRawIndex = (int)Projectiles.Linear;
                }
                else
                {
                    newRawIndex = (int)Projectiles.Sticky;
                }
            }
            if (!Dat.CanUseSticky && newRawIndex == (int)Projectiles.Sticky)
            {
                if (Dat.CanUseNorm)
                {
                    newRawIndex = (int)Projectiles.Linear;
                }
                else
                {
                    newRawIndex = (int)Projectiles.Bouncy;
                }
            }

            // The filters run in the order Linear, Bouncy, Sticky, and each redirect lands on an
            // allowed type, so the stored value is always permitted when any type is. From Bouncy
            // with d = -1 and Linear barred, index 0 is sent back to Bouncy, so the selection
            // stays put.
            projectileSelected = (Projectiles)newRawIndex;
        }
    }

    /// <summary>
    /// Wraps by a single step only: with the range 0 to 2, -1 becomes 2 and 3 becomes 0, while
    /// values further out are not reduced.
    /// </summary>
    private int Cycle(int _min, int _max, int _val)
    {
        if (_val < _min)
            return _max;
        else
        {
            if (_val > _max)
                return _min;
            else
                return _val;
        }
    }
}
