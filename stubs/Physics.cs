// Stand-in for the Unity engine's 2D physics: plain bodies, axis-aligned box colliders, trigger and
// collision messages, and an overlap circle cast. Not Unity's code.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum RigidbodyConstraints2D
    {
        None = 0,
        FreezePosition = 3
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1f;
        public float mass = 1f;
        public RigidbodyConstraints2D constraints;
        internal Vector2 force;

        /// <summary>
        /// Acts as force / mass over the next fixed step.
        /// </summary>
        public void AddForce(Vector2 force)
        {
            this.force += force;
        }

        internal bool Frozen
        {
            get { return constraints == RigidbodyConstraints2D.FreezePosition; }
        }
    }

    /// <summary>
    /// An axis-aligned box around the object's position, scaled by its transform.
    /// </summary>
    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;

        internal abstract Vector2 HalfSize { get; }

        internal Rigidbody2D body
        {
            get
            {
                for (Transform t = transform; !(t is null); t = t.parent)
                {
                    Rigidbody2D rb = t.GetComponent<Rigidbody2D>();
                    if (rb)
                    {
                        return rb;
                    }
                }
                return null;
            }
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal override Vector2 HalfSize
        {
            get { return new Vector2(Mathf.Abs(size.x * transform.lossyScale.x), Mathf.Abs(size.y * transform.lossyScale.y)) / 2; }
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        /// <summary>
        /// Unlike Unity, which collides a circle collider as a true circle, this stub treats it as
        /// a square box with half-width radius times the larger absolute scale axis.
        /// </summary>
        internal override Vector2 HalfSize
        {
            get
            {
                float r = radius * System.Math.Max(Mathf.Abs(transform.lossyScale.x), Mathf.Abs(transform.lossyScale.y));
                return new Vector2(r, r);
            }
        }
    }

    public class Collision2D
    {
        public GameObject gameObject;

        public Transform transform
        {
            get { return gameObject.transform; }
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;

        public static implicit operator bool(RaycastHit2D hit)
        {
            return hit.collider;
        }
    }

    public static class Physics2D
    {
        static readonly Vector2 gravity = new Vector2(0, -9.81f);
        /// <summary>
        /// Gap within which two solid boxes still touch.
        /// </summary>
        const float Skin = 0.01f;
        internal static Dictionary<(Collider2D, Collider2D), bool> contacts = new Dictionary<(Collider2D, Collider2D), bool>();

        /// <summary>
        /// With distance 0: the first enabled solid collider on a layer in the mask that overlaps
        /// the circle.
        /// </summary>
        public static RaycastHit2D CircleCast(Vector2 origin, float radius, Vector2 direction, float distance, int layerMask)
        {
            // This stub ignores direction and distance and tests only overlap at the origin,
            // returning the first match in scene order; Unity sweeps the circle along the
            // direction, returns the nearest hit and by default also hits triggers, which this
            // stub always skips.
            foreach (Collider2D c in Colliders())
            {
                Vector2 centre = c.transform.position, half = c.HalfSize;
                float dx = System.Math.Max(Mathf.Abs(origin.x - centre.x) - half.x, 0);
                float dy = System.Math.Max(Mathf.Abs(origin.y - centre.y) - half.y, 0);
                if (!c.isTrigger && (layerMask & (1 << c.gameObject.layer)) != 0 && dx * dx + dy * dy <= radius * radius)
                {
                    return new RaycastHit2D { collider = c };
                }
            }
            return new RaycastHit2D();
        }

        static List<Collider2D> Colliders()
        {
            return Object.FindObjectsOfType<Collider2D>().Where(c => c.enabled).ToList();
        }

        /// <summary>
        /// One fixed step: move the bodies, then resolve and report every touching pair.
        /// </summary>
        internal static void Simulate(float dt)
        {
            foreach (Rigidbody2D rb in Object.FindObjectsOfType<Rigidbody2D>())
            {
                if (rb.Frozen)
                {
                    rb.velocity = Vector2.zero;
                }
                else
                {
                    rb.velocity += (gravity * rb.gravityScale + rb.force / rb.mass) * dt;
                    rb.transform.position += (Vector3)(rb.velocity * dt);
                }
                rb.force = Vector2.zero;
            }

            Dictionary<(Collider2D, Collider2D), bool> touching = new Dictionary<(Collider2D, Collider2D), bool>();
            List<Collider2D> colliders = Colliders();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    Rigidbody2D bodyA = a.body, bodyB = b.body;
                    // A message may have switched either off since the list was made.
                    if ((!bodyA && !bodyB) || bodyA == bodyB || !Host.Alive(a) || !Host.Alive(b))
                    {
                        continue;
                    }
                    Vector2 offset = a.transform.position - b.transform.position;
                    Vector2 depth = a.HalfSize + b.HalfSize - new Vector2(Mathf.Abs(offset.x), Mathf.Abs(offset.y));
                    bool trigger = a.isTrigger || b.isTrigger;
                    if (trigger ? depth.x <= 0 || depth.y <= 0 : depth.x <= -Skin || depth.y <= -Skin)
                    {
                        continue;
                    }
                    if (!trigger && depth.x > 0 && depth.y > 0)
                    {
                        Separate(bodyA, bodyB, offset, depth);
                    }
                    touching[(a, b)] = trigger;
                    bool entered = !contacts.ContainsKey((a, b));
                    // Triggers get only an enter message on their first overlapping step and never
                    // OnTriggerStay2D, which Unity sends on each step a trigger pair stays
                    // overlapping.
                    Report(a, b, trigger, trigger ? "OnTriggerEnter2D" : entered ? "OnCollisionEnter2D" : "OnCollisionStay2D", !trigger || entered);
                }
            }
            foreach (KeyValuePair<(Collider2D, Collider2D), bool> contact in contacts)
            {
                if (!touching.ContainsKey(contact.Key))
                {
                    Report(contact.Key.Item1, contact.Key.Item2, contact.Value, contact.Value ? "OnTriggerExit2D" : "OnCollisionExit2D", true);
                }
            }
            contacts = touching;
        }

        /// <summary>
        /// Pushes the movable bodies apart on the shorter axis and stops them moving into each other.
        /// </summary>
        static void Separate(Rigidbody2D bodyA, Rigidbody2D bodyB, Vector2 offset, Vector2 depth)
        {
            bool moveA = bodyA && !bodyA.Frozen, moveB = bodyB && !bodyB.Frozen;
            if (!moveA && !moveB)
            {
                return;
            }
            bool alongX = depth.x < depth.y;
            float sign = (alongX ? offset.x : offset.y) >= 0 ? 1 : -1;
            Vector2 push = (alongX ? new Vector2(depth.x, 0) : new Vector2(0, depth.y)) * sign / (moveA && moveB ? 2 : 1);
            if (moveA)
            {
                Push(bodyA, push);
            }
            if (moveB)
            {
                Push(bodyB, -push);
            }
        }

        static void Push(Rigidbody2D body, Vector2 push)
        {
            body.transform.position += (Vector3)push;
            if (push.x * body.velocity.x < 0)
            {
                body.velocity.x = 0;
            }
            if (push.y * body.velocity.y < 0)
            {
                body.velocity.y = 0;
            }
        }

        /// <summary>
        /// Sends the message to the live side or sides of the pair, each naming the other.
        /// </summary>
        static void Report(Collider2D a, Collider2D b, bool trigger, string message, bool send)
        {
            if (!send)
            {
                return;
            }
            foreach ((Collider2D self, Collider2D other) in new[] { (a, b), (b, a) })
            {
                if (self && self.gameObject.activeInHierarchy)
                {
                    Host.SendToAll(self.gameObject, message, trigger ? other : new Collision2D { gameObject = other.gameObject });
                }
            }
        }
    }
}
