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
            get { return enabled && !destroyed && gameObject.inScene && gameObject.activeSelf && !gameObject.destroyed; }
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

        static IEnumerable<Collider2D> Colliders()
        {
            foreach (GameObject go in Engine.objects.ToArray())
                foreach (Collider2D c in go.GetComponents<Collider2D>())
                    if (c.Live)
                        yield return c;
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

        // Enter, Stay and Exit for each pair of colliders on two objects, sent to both.
        internal static void Step()
        {
            List<Collider2D> all = new List<Collider2D>(Colliders());
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                    if (all[i].gameObject != all[j].gameObject && Overlap(all[i], all[j]))
                        now.Add((all[i], all[j]));
            foreach (var pair in now)
                Send(pair, touching.Contains(pair) ? "OnTriggerStay2D" : "OnTriggerEnter2D");
            foreach (var pair in touching)
                if (!now.Contains(pair))
                    Send(pair, "OnTriggerExit2D");
            touching = now;
        }

        static void Send((Collider2D a, Collider2D b) pair, string message)
        {
            if (pair.a.gameObject)
                pair.a.gameObject.SendMessage(message, pair.b);
            if (pair.b.gameObject)
                pair.b.gameObject.SendMessage(message, pair.a);
        }

        internal static void Clear()
        {
            touching.Clear();
        }
    }
}
