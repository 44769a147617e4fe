// Stand-in for the game engine's 2D physics (UnityEngine), plain: bodies move by their velocity
// with no gravity, circle colliders touch, and contacts that start send their messages, as
// ../shared/DESIGN.md lays out.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        internal Vector2? target;

        public Vector2 velocity { get; set; }
        public bool isKinematic { get; set; }
        public float mass { get; set; } = 1;

        /// <summary>Changes the velocity by force / mass over one step.</summary>
        public void AddForce(Vector2 force)
        {
            if (!isKinematic)
            {
                velocity += force / mass * Time.deltaTime;
            }
        }

        /// <summary>Moves there in the next step; a kinematic body takes the velocity of that move.</summary>
        public void MovePosition(Vector2 position) { target = position; }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
        internal virtual float reach { get { return 0; } }
        internal Rigidbody2D body { get { return GetComponent<Rigidbody2D>(); } }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = 0.5f;
        internal override float reach { get { return radius; } }
    }

    public class HingeJoint2D : Component
    {
        public bool useLimits { get; set; } = true;
    }

    public class Collision2D
    {
        public Collision2D(GameObject gameObject, Vector2 relativeVelocity)
        {
            this.gameObject = gameObject;
            this.relativeVelocity = relativeVelocity;
        }

        public GameObject gameObject { get; }
        public Vector2 relativeVelocity { get; }
    }

    public static class Physics2D
    {
        internal static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        /// <summary>The active colliders, triggers too, that the circle touches.</summary>
        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius)
        {
            return Colliders().Where(c => Vector2.Distance(c.transform.position, point) < radius + c.reach).ToArray();
        }

        static Collider2D[] Colliders()
        {
            return Object.FindObjectsOfType<Collider2D>().Where(c => c.enabled).ToArray();
        }

        internal static void Step()
        {
            foreach (var body in Object.FindObjectsOfType<Rigidbody2D>())
            {
                if (body.target.HasValue)
                {
                    Vector2 from = body.transform.position;
                    body.transform.position = body.target.Value;
                    if (body.isKinematic)
                    {
                        body.velocity = (body.target.Value - from) / Time.deltaTime;
                    }
                    body.target = null;
                }
                else if (!body.isKinematic)
                {
                    body.transform.position += (Vector3)(body.velocity * Time.deltaTime);
                }
            }

            var colliders = Colliders();
            var now = new HashSet<(Collider2D, Collider2D)>();
            var started = new List<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Length; i++)
            {
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    var pair = (colliders[i], colliders[j]);
                    if (colliders[i].gameObject != colliders[j].gameObject && (colliders[i].body || colliders[j].body)
                        && Vector2.Distance(colliders[i].transform.position, colliders[j].transform.position) < colliders[i].reach + colliders[j].reach)
                    {
                        now.Add(pair);
                        if (!touching.Contains(pair))
                        {
                            started.Add(pair);
                        }
                    }
                }
            }
            touching = now;

            // Only the enter messages are ever sent; Unity also sends the stay and exit messages,
            // which this stub never does.
            foreach (var (a, b) in started.Where(p => p.Item1 && p.Item2))
            {
                if (a.isTrigger || b.isTrigger)
                {
                    a.gameObject.Send("OnTriggerEnter2D", b);
                    b.gameObject.Send("OnTriggerEnter2D", a);
                    continue;
                }
                Rigidbody2D bodyA = a.body, bodyB = b.body;
                Vector2 relative = (bodyA ? bodyA.velocity : Vector2.zero) - (bodyB ? bodyB.velocity : Vector2.zero);
                Bounce(bodyA, bodyB, a, b);
                Bounce(bodyB, bodyA, b, a);
                a.gameObject.Send("OnCollisionEnter2D", new Collision2D(b.gameObject, relative));
                b.gameObject.Send("OnCollisionEnter2D", new Collision2D(a.gameObject, -relative));
            }
        }

        // A moving body that hits a collider without a body has its velocity mirrored about the
        // contact normal.
        static void Bounce(Rigidbody2D body, Rigidbody2D other, Collider2D own, Collider2D hit)
        {
            if (!body || other || body.isKinematic)
            {
                return;
            }
            Vector2 normal = ((Vector2)(own.transform.position - hit.transform.position)).normalized;
            float along = Vector2.Dot(body.velocity, normal);
            if (along < 0)
            {
                body.velocity -= normal * (2 * along);
            }
        }
    }
}
