// Stand-in for the Unity engine: 2D colliders, OverlapPoint and trigger messages.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public Vector2 offset;

        internal virtual bool Contains(Vector2 p)
        {
            return false;
        }

        internal virtual (Vector2 min, Vector2 max) Box()
        {
            return (Vector2.zero, Vector2.zero);
        }

        internal bool Live
        {
            get { return enabled && !destroyed && gameObject.inScene && gameObject.activeInHierarchy && !gameObject.destroyed; }
        }

        internal Vector2 Center
        {
            get
            {
                Vector3 s = transform.localScale;
                return new Vector2(transform.position.x + offset.x * s.x, transform.position.y + offset.y * s.y);
            }
        }

        public bool IsTouching(Collider2D other)
        {
            // This tests the shapes as they are now, while Unity's IsTouching reports contacts
            // from the last physics step.
            return Live && other.Live && Physics2D.Overlap(this, other);
        }
    }

    public class BoxCollider2D : Collider2D
    {
        Vector2? ownSize;

        // The sprite's size until it is set, as Unity sizes a new box to its sprite.
        public Vector2 size
        {
            get
            {
                if (ownSize.HasValue)
                    return ownSize.Value;
                SpriteRenderer sr = GetComponent<SpriteRenderer>();
                return sr != null && sr.sprite != null ? sr.sprite.size : new Vector2(1, 1);
            }
            set { ownSize = value; }
        }

        internal override (Vector2 min, Vector2 max) Box()
        {
            // The box stays axis-aligned and ignores the transform's rotation, unlike Unity's
            // BoxCollider2D, which turns with its object.
            Vector3 s = transform.localScale;
            Vector2 half = new Vector2(size.x * Math.Abs(s.x) / 2, size.y * Math.Abs(s.y) / 2);
            return (Center - half, Center + half);
        }

        internal override bool Contains(Vector2 p)
        {
            var b = Box();
            return p.x >= b.min.x && p.x <= b.max.x && p.y >= b.min.y && p.y <= b.max.y;
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal float WorldRadius
        {
            get { return radius * Math.Max(Math.Abs(transform.localScale.x), Math.Abs(transform.localScale.y)); }
        }

        internal override (Vector2 min, Vector2 max) Box()
        {
            Vector2 half = new Vector2(WorldRadius, WorldRadius);
            return (Center - half, Center + half);
        }

        internal override bool Contains(Vector2 p)
        {
            Vector2 d = p - Center;
            return d.x * d.x + d.y * d.y <= WorldRadius * WorldRadius;
        }
    }

    public static class Physics2D
    {
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        static List<Collider2D> Colliders()
        {
            List<Collider2D> list = new List<Collider2D>();
            foreach (GameObject go in Engine.objects)
                if (go.inScene && go.activeInHierarchy)
                    foreach (Component c in go.components)
                        if (c is Collider2D collider && collider.Live)
                            list.Add(collider);
            return list;
        }

        // The collider at a point, the one with the lowest z first.
        public static Collider2D OverlapPoint(Vector2 point)
        {
            Collider2D best = null;
            foreach (Collider2D c in Colliders())
                if (c.Contains(point) && (best == null || c.transform.position.z < best.transform.position.z))
                    best = c;
            return best;
        }

        internal static bool Overlap(Collider2D a, Collider2D b)
        {
            if (a is CircleCollider2D ca && b is CircleCollider2D cb)
            {
                Vector2 d = ca.Center - cb.Center;
                float r = ca.WorldRadius + cb.WorldRadius;
                return d.x * d.x + d.y * d.y <= r * r;
            }
            if (a is CircleCollider2D && b is BoxCollider2D)
                return Overlap(b, a);
            var box = a.Box();
            if (b is CircleCollider2D circle)
            {
                Vector2 c = circle.Center;
                float nx = Math.Clamp(c.x, box.min.x, box.max.x), ny = Math.Clamp(c.y, box.min.y, box.max.y);
                return (c.x - nx) * (c.x - nx) + (c.y - ny) * (c.y - ny) <= circle.WorldRadius * circle.WorldRadius;
            }
            var other = b.Box();
            return box.min.x <= other.max.x && box.max.x >= other.min.x && box.min.y <= other.max.y && box.max.y >= other.min.y;
        }

        // Enter, Stay and Exit for each pair of colliders on two objects, sent to both; the pairs are
        // found by sweeping the colliders' boxes along x.
        internal static void Step()
        {
            List<(Collider2D c, Vector2 min, Vector2 max, bool listens)> all = new List<(Collider2D, Vector2, Vector2, bool)>();
            foreach (Collider2D c in Colliders())
            {
                var box = c.Box();
                all.Add((c, box.min, box.max, Listens(c)));
            }
            all.Sort((a, b) => a.min.x.CompareTo(b.min.x));
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < all.Count; i++)
            {
                for (int j = i + 1; j < all.Count && all[j].min.x <= all[i].max.x; j++)
                {
                    Collider2D a = all[i].c, b = all[j].c;
                    // Any overlapping pair counts when either object listens. Unlike Unity,
                    // neither collider needs to be a trigger, and no Rigidbody2D is required.
                    if ((all[i].listens || all[j].listens) && all[j].min.y <= all[i].max.y && all[j].max.y >= all[i].min.y
                        && (object)a.gameObject != b.gameObject && ((a is BoxCollider2D && b is BoxCollider2D) || Overlap(a, b)))
                        now.Add(a.id < b.id ? (a, b) : (b, a));
                }
            }
            foreach (var pair in now)
                Send(pair, touching.Contains(pair) ? "OnTriggerStay2D" : "OnTriggerEnter2D");
            foreach (var pair in touching)
                if (!now.Contains(pair) && pair.Item1 && pair.Item2)
                    Send(pair, "OnTriggerExit2D");
            touching = now;
        }

        static Dictionary<Type, bool> listeners = new Dictionary<Type, bool>();

        // Whether a script on the collider's object has a trigger message.
        static bool Listens(Collider2D c)
        {
            foreach (Component component in c.gameObject.components)
            {
                Type t = component.GetType();
                if (!listeners.TryGetValue(t, out bool listens))
                    listeners[t] = listens = component is MonoBehaviour && (Engine.FindMethod(t, "OnTriggerEnter2D") != null
                        || Engine.FindMethod(t, "OnTriggerStay2D") != null || Engine.FindMethod(t, "OnTriggerExit2D") != null);
                if (listens)
                    return true;
            }
            return false;
        }

        static void Send((Collider2D a, Collider2D b) pair, string message)
        {
            Send(pair.a, message, pair.b);
            Send(pair.b, message, pair.a);
        }

        static void Send(Collider2D to, string message, Collider2D other)
        {
            if (!Listens(to) || !to.gameObject)
                return;
            foreach (Component c in to.gameObject.components.ToArray())
                if (c is MonoBehaviour mb && !mb.destroyed)
                    Engine.Invoke(mb, message, other);
        }

        internal static void Clear()
        {
            touching.Clear();
        }
    }
}
