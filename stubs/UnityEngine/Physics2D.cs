// Stand-in for Unity's 2D physics, plain: bodies fall and move each fixed step, stop on solid colliders
// (axis-aligned boxes; a circle counts as its square), and triggers/collisions send their messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;
        public float drag;
        public float mass = 1;
        public bool isKinematic;
        [NonSerialized] internal Vector2 force;

        public Vector2 position
        {
            get { return transform.position; }
            set { transform.position = new Vector3(value.x, value.y, transform.position.z); }
        }
        public void AddForce(Vector2 f) { force = force + f; }
    }

    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;

        public Rigidbody2D attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody2D rb = t.GetComponent<Rigidbody2D>();
                    if (rb != null) return rb;
                }
                return null;
            }
        }

        internal abstract Vector2 HalfSize { get; }
        internal Vector2 Center
        {
            get
            {
                Vector3 s = transform.lossyScale;
                Vector3 p = transform.position;
                return new Vector2(p.x + offset.x * Math.Abs(s.x), p.y + offset.y * Math.Abs(s.y));
            }
        }
        internal bool Live { get { return enabled && !destroyed && gameObject.activeInHierarchy; } }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        internal override Vector2 HalfSize
        {
            get { Vector3 s = transform.lossyScale; return new Vector2(size.x * Math.Abs(s.x) / 2, size.y * Math.Abs(s.y) / 2); }
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        internal override Vector2 HalfSize
        {
            get { Vector3 s = transform.lossyScale; float r = radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y)); return new Vector2(r, r); }
        }
    }

    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
        public Rigidbody2D rigidbody { get { return collider.attachedRigidbody; } }
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);
        static readonly bool[,] ignore = new bool[32, 32];
        static HashSet<(Collider2D, Collider2D)> triggers = new HashSet<(Collider2D, Collider2D)>();
        static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignoreCollision = true)
        {
            ignore[layer1, layer2] = ignoreCollision;
            ignore[layer2, layer1] = ignoreCollision;
        }
        public static bool GetIgnoreLayerCollision(int layer1, int layer2) { return ignore[layer1, layer2]; }
        internal static void ResetMatrix()
        {
            Array.Clear(ignore, 0, ignore.Length);
            triggers.Clear();
            contacts.Clear();
        }

        static List<Collider2D> Colliders()
        {
            var list = new List<Collider2D>();
            foreach (GameObject go in Engine.SceneObjects())
                if (go.activeInHierarchy)
                    foreach (Component c in go.components)
                        if (c is Collider2D col && col.Live) list.Add(col);
            return list;
        }

        static bool Overlap(Collider2D a, Collider2D b)
        {
            Vector2 ca = a.Center, cb = b.Center, ha = a.HalfSize, hb = b.HalfSize;
            return Math.Abs(ca.x - cb.x) < ha.x + hb.x && Math.Abs(ca.y - cb.y) < ha.y + hb.y;
        }

        static bool Interact(Collider2D a, Collider2D b)
        {
            if (ignore[a.gameObject.layer, b.gameObject.layer]) return false;
            Rigidbody2D ra = a.attachedRigidbody, rb = b.attachedRigidbody;
            return (ra != null || rb != null) && ra != rb;
        }

        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask)
        {
            foreach (Collider2D c in Colliders())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                Vector2 cc = c.Center, h = c.HalfSize;
                float dx = Math.Max(Math.Abs(point.x - cc.x) - h.x, 0), dy = Math.Max(Math.Abs(point.y - cc.y) - h.y, 0);
                if (dx * dx + dy * dy <= radius * radius) return c;
            }
            return null;
        }

        internal static void Step(float dt)
        {
            List<Collider2D> all = Colliders();
            var bodies = all.Select(c => c.attachedRigidbody).Where(r => r != null).Distinct().ToList();
            foreach (GameObject go in Engine.SceneObjects())
            {
                Rigidbody2D r = go.activeInHierarchy ? go.GetComponent<Rigidbody2D>() : null;
                if (r != null && !bodies.Contains(r)) bodies.Add(r);
            }
            var newContacts = new HashSet<(Collider2D, Collider2D)>();
            foreach (Rigidbody2D body in bodies)
            {
                // Kinematic bodies skip movement entirely, so their velocity never moves them,
                // unlike Unity, where a kinematic body still moves by its velocity.
                if (body.isKinematic) { body.force = Vector2.zero; continue; }
                body.velocity = body.velocity + gravity * (body.gravityScale * dt) + body.force * (dt / body.mass);
                body.force = Vector2.zero;
                if (body.drag > 0) body.velocity = body.velocity * (1f / (1f + body.drag * dt));
                List<Collider2D> own = all.Where(c => !c.isTrigger && c.attachedRigidbody == body).ToList();
                MoveAxis(body, own, all, body.velocity.x * dt, true, newContacts);
                MoveAxis(body, own, all, body.velocity.y * dt, false, newContacts);
            }
            // Only OnCollisionEnter2D is sent: a contact that lasts or ends gives no
            // OnCollisionStay2D or OnCollisionExit2D, unlike Unity, which sends both.
            foreach (var pair in newContacts)
                if (!contacts.Contains(pair))
                {
                    Engine.SendToObject(Receiver(pair.Item1), "OnCollisionEnter2D", new Collision2D { collider = pair.Item2 });
                    Engine.SendToObject(Receiver(pair.Item2), "OnCollisionEnter2D", new Collision2D { collider = pair.Item1 });
                }
            contacts = newContacts;

            all = Colliders();
            var current = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider2D a = all[i], b = all[j];
                    if ((a.isTrigger || b.isTrigger) && Interact(a, b) && Overlap(a, b)) current.Add((a, b));
                }
            foreach (var pair in current)
                TriggerMessage(pair, triggers.Contains(pair) ? "OnTriggerStay2D" : "OnTriggerEnter2D");
            foreach (var pair in triggers)
                if (!current.Contains(pair) && pair.Item1 && pair.Item2) TriggerMessage(pair, "OnTriggerExit2D");
            triggers = current;
        }

        static GameObject Receiver(Collider2D c)
        {
            Rigidbody2D rb = c.attachedRigidbody;
            return rb != null ? rb.gameObject : c.gameObject;
        }

        static void TriggerMessage((Collider2D a, Collider2D b) pair, string message)
        {
            foreach (var (self, other) in new[] { (pair.a, pair.b), (pair.b, pair.a) })
            {
                if (!self || !other) continue;
                Engine.SendToObject(self.gameObject, message, other);
                GameObject body = Receiver(self);
                if (body != self.gameObject) Engine.SendToObject(body, message, other);
            }
        }

        static void MoveAxis(Rigidbody2D body, List<Collider2D> own, List<Collider2D> all, float delta, bool horizontal, HashSet<(Collider2D, Collider2D)> hits)
        {
            Vector3 p = body.transform.position;
            body.transform.position = horizontal ? new Vector3(p.x + delta, p.y, p.z) : new Vector3(p.x, p.y + delta, p.z);
            foreach (Collider2D mine in own)
                foreach (Collider2D other in all)
                {
                    if (other.isTrigger || other.attachedRigidbody == body || !Interact(mine, other) || !Overlap(mine, other)) continue;
                    Vector2 cm = mine.Center, co = other.Center, hm = mine.HalfSize, ho = other.HalfSize;
                    Vector3 q = body.transform.position;
                    if (horizontal)
                    {
                        float push = cm.x < co.x ? (co.x - ho.x) - (cm.x + hm.x) : (co.x + ho.x) - (cm.x - hm.x);
                        body.transform.position = new Vector3(q.x + push, q.y, q.z);
                        body.velocity = new Vector2(0, body.velocity.y);
                    }
                    else
                    {
                        float push = cm.y < co.y ? (co.y - ho.y) - (cm.y + hm.y) : (co.y + ho.y) - (cm.y - hm.y);
                        body.transform.position = new Vector3(q.x, q.y + push, q.z);
                        body.velocity = new Vector2(body.velocity.x, 0);
                    }
                    hits.Add((mine, other));
                }
        }
    }
}
