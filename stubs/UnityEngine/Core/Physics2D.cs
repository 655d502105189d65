// Stand-in for Unity's 2D physics: box and circle colliders, overlap and line queries, trigger and
// collision messages, and rigidbodies moved by their velocity.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>A 2D shape on its object, offset from the object's position.</summary>
    public abstract class Collider2D : Behaviour
    {
        public Vector2 offset;
        public bool isTrigger;

        internal Vector2 center { get { return transform.TransformPoint(offset); } }

        internal Vector2 Scale
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return new Vector2(Mathf.Abs(s.x), Mathf.Abs(s.y));
            }
        }

        /// <summary>Whether the point lies within this shape grown by the given radius.</summary>
        internal abstract bool Overlaps(Vector2 point, float radius);
        internal abstract bool Overlaps(Collider2D other);

        /// <summary>The fraction of the segment at which it enters this shape, or -1 when it misses.</summary>
        internal abstract float Cast(Vector2 start, Vector2 end);
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;

        internal Vector2 HalfSize { get { return Vector2.Scale(size, Scale) * 0.5f; } }

        internal override bool Overlaps(Vector2 point, float radius)
        {
            Vector2 d = point - center;
            Vector2 h = HalfSize;
            float dx = Mathf.Max(Mathf.Abs(d.x) - h.x, 0f);
            float dy = Mathf.Max(Mathf.Abs(d.y) - h.y, 0f);
            return dx * dx + dy * dy <= radius * radius;
        }

        internal override bool Overlaps(Collider2D other)
        {
            if (other is BoxCollider2D box)
            {
                Vector2 d = box.center - center;
                Vector2 sum = HalfSize + box.HalfSize;
                return Mathf.Abs(d.x) <= sum.x && Mathf.Abs(d.y) <= sum.y;
            }
            return other.Overlaps(this);
        }

        internal override float Cast(Vector2 start, Vector2 end)
        {
            Vector2 min = center - HalfSize, max = center + HalfSize;
            float[] lo = { min.x, min.y }, hi = { max.x, max.y }, from = { start.x, start.y }, d = { end.x - start.x, end.y - start.y };
            float enter = 0f, exit = 1f;
            for (int axis = 0; axis < 2; axis++)
            {
                if (Mathf.Abs(d[axis]) < 1e-9f)
                {
                    if (from[axis] < lo[axis] || from[axis] > hi[axis])
                        return -1f;
                    continue;
                }
                float t1 = (lo[axis] - from[axis]) / d[axis], t2 = (hi[axis] - from[axis]) / d[axis];
                enter = Mathf.Max(enter, Mathf.Min(t1, t2));
                exit = Mathf.Min(exit, Mathf.Max(t1, t2));
            }
            return enter <= exit ? enter : -1f;
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal float WorldRadius { get { return radius * Mathf.Max(Scale.x, Scale.y); } }

        internal override bool Overlaps(Vector2 point, float r)
        {
            return (point - center).sqrMagnitude <= (WorldRadius + r) * (WorldRadius + r);
        }

        internal override bool Overlaps(Collider2D other)
        {
            return other.Overlaps(center, WorldRadius);
        }

        internal override float Cast(Vector2 start, Vector2 end)
        {
            Vector2 d = end - start, f = start - center;
            float r = WorldRadius, c = f.sqrMagnitude - r * r;
            if (c <= 0)
                return 0f;
            float a = d.sqrMagnitude, b = 2 * Vector2.Dot(f, d), disc = b * b - 4 * a * c;
            if (a < 1e-12f || disc < 0)
                return -1f;
            float t = (-b - Mathf.Sqrt(disc)) / (2 * a);
            return t >= 0 && t <= 1 ? t : -1f;
        }
    }

    public enum ForceMode2D
    {
        Force,
        Impulse
    }

    /// <summary>Moves its object by its velocity at each fixed step. No gravity.</summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1f;

        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            velocity += force / mass * (mode == ForceMode2D.Force ? Time.fixedDeltaTime : 1f);
        }
    }

    /// <summary>The other side of a collision.</summary>
    public class Collision2D
    {
        /// <summary>
        /// Only the other collider is set here; Unity's Collision2D also gives contacts,
        /// relativeVelocity and otherCollider.
        /// </summary>
        public Collider2D collider;
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
    }

    public struct RaycastHit2D
    {
        /// <summary>
        /// Only the collider is set here; Unity's hit also carries point, normal, distance and
        /// fraction.
        /// </summary>
        public Collider2D collider;

        public static implicit operator bool(RaycastHit2D hit)
        {
            return hit.collider != null;
        }
    }

    /// <summary>A set of layers, as a bit mask.</summary>
    public struct LayerMask
    {
        static readonly List<string> userLayers = new List<string>();
        static readonly string[] builtIn = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
        public int value;

        public static implicit operator int(LayerMask mask) { return mask.value; }
        public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }

        /// <summary>Unity's built-in layer names, and the next user layer (8, 9, ...) for a new name.</summary>
        public static int NameToLayer(string layerName)
        {
            int index = Array.IndexOf(builtIn, layerName);
            if (index >= 0 && layerName != "")
                return index;
            // An unknown name takes the next free user layer here, whereas Unity returns -1.
            if (!userLayers.Contains(layerName))
                userLayers.Add(layerName);
            return 8 + userLayers.IndexOf(layerName);
        }

        internal static void Reset()
        {
            userLayers.Clear();
        }
    }

    /// <summary>Queries and contacts among the enabled colliders of active objects.</summary>
    public static class Physics2D
    {
        public const int DefaultRaycastLayers = ~4;
        static readonly HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        static IEnumerable<Collider2D> Colliders(int layerMask)
        {
            return Engine.LiveObjects().Where(go => go.activeInHierarchy && (layerMask & (1 << go.layer)) != 0)
                .SelectMany(go => go.GetComponents<Collider2D>()).Where(c => c.enabled && !c.destroyed);
        }

        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask = DefaultRaycastLayers)
        {
            return Colliders(layerMask).FirstOrDefault(c => c.Overlaps(point, radius));
        }

        /// <summary>The first collider on the segment from start to end.</summary>
        public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask = DefaultRaycastLayers)
        {
            RaycastHit2D best = new RaycastHit2D();
            float bestT = float.MaxValue;
            foreach (Collider2D c in Colliders(layerMask))
            {
                float t = c.Cast(start, end);
                if (t >= 0 && t < bestT)
                {
                    bestT = t;
                    best = new RaycastHit2D { collider = c };
                }
            }
            return best;
        }

        internal static void Reset()
        {
            touching.Clear();
            LayerMask.Reset();
        }

        /// <summary>One fixed step: moves rigidbodies, then sends the enter messages of new contacts.</summary>
        internal static void Simulate(float dt)
        {
            foreach (Rigidbody2D body in Engine.LiveObjects().Where(go => go.activeInHierarchy).SelectMany(go => go.GetComponents<Rigidbody2D>()))
                body.transform.position += (Vector3)(body.velocity * dt);
            Collider2D[] all = Colliders(~0).ToArray();
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            List<(Collider2D, Collider2D)> entered = new List<(Collider2D, Collider2D)>();
            for (int i = 0; i < all.Length; i++)
            {
                for (int j = i + 1; j < all.Length; j++)
                {
                    Collider2D a = all[i], b = all[j];
                    if (a.gameObject == b.gameObject || !a.Overlaps(b))
                        continue;
                    now.Add((a, b));
                    if (!touching.Contains((a, b)))
                        entered.Add((a, b));
                }
            }
            touching.Clear();
            touching.UnionWith(now);
            // Only enter messages are sent, and overlapping bodies are not pushed apart; Unity
            // also sends stay and exit messages and resolves contacts between non-trigger
            // colliders.
            foreach ((Collider2D a, Collider2D b) in entered)
            {
                // Triggers fire here even when neither object has a Rigidbody2D, whereas Unity
                // requires one.
                if (a.isTrigger || b.isTrigger)
                {
                    Engine.Send(a.gameObject, "OnTriggerEnter2D", b);
                    Engine.Send(b.gameObject, "OnTriggerEnter2D", a);
                }
                else if (a.GetComponent<Rigidbody2D>() != null || b.GetComponent<Rigidbody2D>() != null)
                {
                    Engine.Send(a.gameObject, "OnCollisionEnter2D", new Collision2D { collider = b });
                    Engine.Send(b.gameObject, "OnCollisionEnter2D", new Collision2D { collider = a });
                }
            }
        }
    }
}
