// Stand-in for Unity's 2D physics, kept plain: gravity moves simulated bodies, colliders are boxes,
// and a new or ended overlap sends the trigger and collision messages. Nothing bounces.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);
        static readonly HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

        internal static void Step(float dt)
        {
            var objects = Engine.Hierarchy().ToList();
            var bodies = objects.SelectMany(g => g.GetComponents<Rigidbody2D>()).Where(b => b.simulated).ToList();
            foreach (var b in bodies)
            {
                b.velocity += gravity * b.gravityScale * dt;
                b.transform.position += (Vector3)(b.velocity * dt);
            }
            var colliders = objects.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Collider2D>()).Where(c => c.enabled).ToList();
            contacts.RemoveWhere(p => !colliders.Contains(p.Item1) || !colliders.Contains(p.Item2));
            // No OnTriggerStay2D or OnCollisionStay2D message is ever sent, unlike Unity.
            foreach (var m in colliders.Where(c => bodies.Any(b => b.gameObject == c.gameObject)).ToList())
                foreach (var c in colliders)
                {
                    if (c.gameObject == m.gameObject || m.destroyed || c.destroyed) continue;
                    var key = m.id < c.id ? (m, c) : (c, m);
                    bool overlap = m.Overlaps(c);
                    if (overlap && contacts.Add(key)) Enter(m, c);
                    else if (!overlap && contacts.Remove(key) && (m.isTrigger || c.isTrigger))
                    {
                        Engine.SendToObject(m.gameObject, "OnTriggerExit2D", c);
                        Engine.SendToObject(c.gameObject, "OnTriggerExit2D", m);
                    }
                }
        }

        static void Enter(Collider2D a, Collider2D b)
        {
            if (a.isTrigger || b.isTrigger)
            {
                Engine.SendToObject(a.gameObject, "OnTriggerEnter2D", b);
                Engine.SendToObject(b.gameObject, "OnTriggerEnter2D", a);
                return;
            }
            var va = a.Velocity();
            var vb = b.Velocity();
            Engine.SendToObject(a.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject, relativeVelocity = va - vb });
            Engine.SendToObject(b.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = a.gameObject, relativeVelocity = vb - va });
        }
    }

    public class Rigidbody2D : Component
    {
        public bool simulated = true;
        public Vector2 velocity;
        public float gravityScale = 1;
    }

    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;

        internal abstract Vector2 Extents { get; }

        internal bool Overlaps(Collider2D other)
        {
            Vector2 a = transform.position, b = other.transform.position;
            var d = (a + offset) - (b + other.offset);
            return Mathf.Abs(d.x) < Extents.x + other.Extents.x && Mathf.Abs(d.y) < Extents.y + other.Extents.y;
        }

        internal Vector2 Velocity()
        {
            var body = GetComponent<Rigidbody2D>();
            return body != null && body.simulated ? body.velocity : Vector2.zero;
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal override Vector2 Extents { get { return size / 2; } }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        /// <summary>
        /// A circle is tested as a square whose side is twice the radius, so corners overlap where
        /// Unity's circle collider would not.
        /// </summary>
        internal override Vector2 Extents { get { return new Vector2(radius, radius); } }
    }

    public class Collision2D
    {
        public GameObject gameObject;
        public Vector2 relativeVelocity;
    }
}
