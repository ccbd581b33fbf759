// Stand-in for Unity's engine: 2D physics as far as the game uses it (Rigidbody2D moved by its velocity,
// circle and box colliders, OnCollisionEnter2D when two shapes begin to touch).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Rigidbody2D : Component
    {
        [NonSerialized] Vector2 m_Velocity;
        public float mass = 1f;
        public float gravityScale = 1f;
        public bool isKinematic;
        public bool simulated = true;
        [NonSerialized] bool sleeping;

        public Vector2 velocity
        {
            get { return m_Velocity; }
            set
            {
                m_Velocity = value;
                sleeping = false;
            }
        }

        // ForceMode2D.Force: applied over one frame
        public void AddForce(Vector2 force)
        {
            // The velocity changes at once here, using the frame's delta time; Unity's AddForce
            // stores the force and applies it during the next fixed physics step.
            float m = mass <= 0f ? 1f : mass;
            m_Velocity = m_Velocity + force / m * Driver.DeltaTime;
            sleeping = false;
        }

        public void Sleep()
        {
            sleeping = true;
            m_Velocity = Vector2.zero;
        }

        internal void Integrate(float dt)
        {
            if (sleeping || isKinematic || !simulated)
            {
                return;
            }
            m_Velocity.y += Physics2D.gravity.y * gravityScale * dt;
            m_Velocity.x += Physics2D.gravity.x * gravityScale * dt;
            if (m_Velocity.x != 0f || m_Velocity.y != 0f)
            {
                transform.position = transform.position + new Vector3(m_Velocity.x * dt, m_Velocity.y * dt, 0f);
            }
        }
    }

    public class Collider2D : Behaviour
    {
        public Vector2 offset;
        public bool isTrigger;

        // The nearest Rigidbody2D on this object or above it.
        public Rigidbody2D attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parentInternal)
                {
                    Rigidbody2D rb = t.gameObject.GetComponent<Rigidbody2D>();
                    if (rb != null)
                    {
                        return rb;
                    }
                }
                return null;
            }
        }
    }

    public sealed class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
    }

    public sealed class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1f, 1f);
    }

    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0f, -9.81f);

        // A collider's shape in world space at this frame.
        struct Shape
        {
            public Collider2D collider;
            public Rigidbody2D body;
            public bool circle;
            public Vector2 center;
            public float radius;
            public Vector2 half;     // box half extents
            public Vector2 axisX;    // box axes (unit)
            public Vector2 axisY;
        }

        static readonly HashSet<(int, int)> touching = new HashSet<(int, int)>();

        internal static void Reset()
        {
            touching.Clear();
            gravity = new Vector2(0f, -9.81f);
        }

        internal static void Step(float dt)
        {
            foreach (Rigidbody2D rb in World.bodies.ToArray())
            {
                if (!rb.destroyed && rb.gameObject.live)
                {
                    rb.Integrate(dt);
                }
            }

            // Overlapping shapes are only reported and never pushed apart, so bodies keep their
            // velocities and pass through each other; Unity's solver separates touching bodies and
            // changes their velocities.
            List<Shape> shapes = new List<Shape>();
            foreach (Collider2D c in World.colliders)
            {
                Shape s;
                if (Usable(c) && MakeShape(c, out s))
                {
                    shapes.Add(s);
                }
            }
            shapes.Sort((a, b) => a.collider.id.CompareTo(b.collider.id));

            HashSet<(int, int)> now = new HashSet<(int, int)>();
            List<KeyValuePair<Shape, Shape>> begun = new List<KeyValuePair<Shape, Shape>>();
            for (int i = 0; i < shapes.Count; i++)
            {
                for (int j = i + 1; j < shapes.Count; j++)
                {
                    Shape a = shapes[i];
                    Shape b = shapes[j];
                    if (a.body == null && b.body == null)
                    {
                        continue;
                    }
                    if (ReferenceEquals(a.body, b.body))
                    {
                        continue;
                    }
                    if ((a.body == null || a.body.isKinematic) && (b.body == null || b.body.isKinematic))
                    {
                        continue;
                    }
                    // A trigger on either side skips the pair, so this stub never sends
                    // OnTriggerEnter2D, unlike Unity, which sends it to both objects.
                    if (a.collider.isTrigger || b.collider.isTrigger)
                    {
                        continue;
                    }
                    if (!Overlap(a, b))
                    {
                        continue;
                    }
                    var key = (a.collider.id, b.collider.id);
                    now.Add(key);
                    if (!touching.Contains(key))
                    {
                        begun.Add(new KeyValuePair<Shape, Shape>(a, b));
                    }
                }
            }
            touching.Clear();
            touching.UnionWith(now);

            foreach (KeyValuePair<Shape, Shape> p in begun)
            {
                Collider2D a = p.Key.collider;
                Collider2D b = p.Value.collider;
                if (!Usable(a) || !Usable(b))
                {
                    touching.Remove((a.id, b.id));
                    continue;
                }
                Rigidbody2D ra = a.attachedRigidbody;
                Rigidbody2D rb = b.attachedRigidbody;
                Send(a, ra, new Collision2D { collider = b });
                Send(b, rb, new Collision2D { collider = a });
            }
        }

        static void Send(Collider2D self, Rigidbody2D body, Collision2D col)
        {
            if (self.destroyed || !self.gameObject.live)
            {
                return;
            }
            World.CallOnAll(self.gameObject, "OnCollisionEnter2D", col);
            if (body != null && !body.destroyed && body.gameObject != self.gameObject && body.gameObject.live)
            {
                World.CallOnAll(body.gameObject, "OnCollisionEnter2D", col);
            }
        }

        static bool Usable(Collider2D c)
        {
            return !c.destroyed && c.m_Enabled && c.gameObject.live;
        }

        static bool MakeShape(Collider2D c, out Shape s)
        {
            s = new Shape();
            s.collider = c;
            s.body = c.attachedRigidbody;
            Transform t = c.transform;
            Vector3 center = t.TransformPoint(new Vector3(c.offset.x, c.offset.y, 0f));
            s.center = new Vector2(center.x, center.y);
            Vector3 scale = t.lossyScale;
            CircleCollider2D circle = c as CircleCollider2D;
            if (circle != null)
            {
                s.circle = true;
                s.radius = circle.radius * Math.Max(Math.Abs(scale.x), Math.Abs(scale.y));
                return s.radius > 0f;
            }
            BoxCollider2D box = c as BoxCollider2D;
            if (box != null)
            {
                s.half = new Vector2(Math.Abs(box.size.x * scale.x) / 2f, Math.Abs(box.size.y * scale.y) / 2f);
                Vector3 ax = t.rotation * Vector3.right;
                Vector3 ay = t.rotation * Vector3.up;
                s.axisX = new Vector2(ax.x, ax.y).normalized;
                s.axisY = new Vector2(ay.x, ay.y).normalized;
                return s.half.x > 0f && s.half.y > 0f;
            }
            return false;
        }

        static bool Overlap(Shape a, Shape b)
        {
            if (a.circle && b.circle)
            {
                float r = a.radius + b.radius;
                return (a.center - b.center).sqrMagnitude < r * r;
            }
            if (a.circle)
            {
                return CircleBox(a, b);
            }
            if (b.circle)
            {
                return CircleBox(b, a);
            }
            return BoxBox(a, b);
        }

        static bool CircleBox(Shape c, Shape box)
        {
            Vector2 d = c.center - box.center;
            float lx = Vector2.Dot(d, box.axisX);
            float ly = Vector2.Dot(d, box.axisY);
            float cx = Mathf.Clamp(lx, -box.half.x, box.half.x);
            float cy = Mathf.Clamp(ly, -box.half.y, box.half.y);
            float dx = lx - cx;
            float dy = ly - cy;
            return dx * dx + dy * dy < c.radius * c.radius;
        }

        static bool BoxBox(Shape a, Shape b)
        {
            Vector2 d = b.center - a.center;
            foreach (Vector2 axis in new Vector2[] { a.axisX, a.axisY, b.axisX, b.axisY })
            {
                float ra = a.half.x * Math.Abs(Vector2.Dot(a.axisX, axis)) + a.half.y * Math.Abs(Vector2.Dot(a.axisY, axis));
                float rb = b.half.x * Math.Abs(Vector2.Dot(b.axisX, axis)) + b.half.y * Math.Abs(Vector2.Dot(b.axisY, axis));
                if (Math.Abs(Vector2.Dot(d, axis)) >= ra + rb)
                {
                    return false;
                }
            }
            return true;
        }
    }
}
