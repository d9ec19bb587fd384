// Stand-in for Unity's physics the game uses: colliders and their world bounds, ray queries over
// them, Rigidbody2D stepped each frame, and trigger messages between overlapping 2D colliders.
using System;
using System.Collections.Generic;
using StandIn;

namespace UnityEngine
{
    public class Collider : Component
    {
        [SerializeField] internal bool enabledFlag = true;
        public bool isTrigger;
        public bool enabled { get => enabledFlag; set => enabledFlag = value; }
        // As in Unity: an empty box while the collider is off or its object inactive.
        public Bounds bounds => Live ? Geometry.WorldBounds(transform, LocalBounds) : new Bounds();
        protected virtual Bounds LocalBounds => new Bounds();
        internal override void Attach(GameObject go) { base.Attach(go); PhysicsWorld.colliders3D.Add(this); }
        internal bool Live => !destroyed && enabledFlag && gameObject.activeInHierarchy;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        protected override Bounds LocalBounds => new Bounds(center, size);
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        internal override void Attach(GameObject go) { base.Attach(go); PhysicsWorld.colliders2D.Add(this); }
        protected virtual Bounds LocalBounds => new Bounds(offset, Vector3.zero);
        public Bounds bounds
        {
            get
            {
                // As in Unity: an empty box while the collider is off or its object inactive.
                if (!Live) return new Bounds();
                var b = Geometry.WorldBounds(transform, LocalBounds);
                var c = b.center; c.z = transform.position.z; b.center = c;
                var e = b.extents; e.z = 0; b.extents = e;
                return b;
            }
        }
        public Rigidbody2D attachedRigidbody => gameObject.GetComponentInParent<Rigidbody2D>();
        /// <summary>
        /// This tests only the collider's world-space axis-aligned box. Unity tests the real shape,
        /// such as a circle or a rotated box.
        /// </summary>
        public virtual bool OverlapPoint(Vector2 point)
        {
            var b = bounds;
            return point.x >= b.min.x && point.x <= b.max.x && point.y >= b.min.y && point.y <= b.max.y;
        }
        internal bool Live => !destroyed && enabledFlag && gameObject.activeInHierarchy;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        protected override Bounds LocalBounds => new Bounds(offset, size);
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        protected override Bounds LocalBounds => new Bounds(offset, new Vector3(radius * 2, radius * 2, 0));
    }

    public class PolygonCollider2D : Collider2D
    {
        public Vector2[] points = { new Vector2(-0.5f, -0.5f), new Vector2(0.5f, -0.5f), new Vector2(0.5f, 0.5f), new Vector2(-0.5f, 0.5f) };
        /// <summary>
        /// There is always one path in this stub, and GetPath ignores its index. Unity supports
        /// several paths and rejects an index past pathCount.
        /// </summary>
        public int pathCount => 1;
        public Vector2[] GetPath(int index) => points;
        protected override Bounds LocalBounds
        {
            get
            {
                var b = new Bounds(points[0] + offset, Vector3.zero);
                foreach (var p in points) b.Encapsulate(p + offset);
                return b;
            }
        }
        public override bool OverlapPoint(Vector2 point)
        {
            Vector2 local = transform.InverseTransformPoint(point);
            local -= offset;
            bool inside = false;
            for (int i = 0, j = points.Length - 1; i < points.Length; j = i++)
            {
                var a = points[i]; var b = points[j];
                if ((a.y > local.y) != (b.y > local.y) && local.x < (b.x - a.x) * (local.y - a.y) / (b.y - a.y) + a.x) inside = !inside;
            }
            return inside;
        }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1f;
        public float drag;
        public float mass = 1f;
        public bool isKinematic;
        internal Vector2 force;
        internal Vector2? moveTo;
        public Vector2 position { get => transform.position; set => transform.position = new Vector3(value.x, value.y, transform.position.z); }
        public void AddForce(Vector2 f) => force += f;
        public void MovePosition(Vector2 p) => moveTo = p;
        internal override void Attach(GameObject go) { base.Attach(go); PhysicsWorld.bodies.Add(this); }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; internal set; }
        public float distance { get; internal set; }
        public Transform transform => collider?.transform;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public Vector2 point { get; internal set; }
        public float distance { get; internal set; }
        public Transform transform => collider?.transform;
        public static implicit operator bool(RaycastHit2D h) => h.collider != null;
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo) => Raycast(ray, out hitInfo, float.PositiveInfinity);
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            float best = maxDistance;
            bool found = false;
            foreach (var c in new List<Collider>(PhysicsWorld.colliders3D))
            {
                if (!c.Live || c.gameObject.layer == 2) continue;
                // Rays are tested against each collider's axis-aligned world box, not its real
                // shape. A ray that starts inside a box hits it at distance 0, whereas Unity's
                // Physics.Raycast does not detect a collider that contains the ray's origin.
                if (PhysicsWorld.RayBox(ray.origin, ray.direction, c.bounds, out float d) && d <= best)
                {
                    best = d; found = true;
                    hitInfo = new RaycastHit { collider = c, distance = d, point = ray.GetPoint(d) };
                }
            }
            return found;
        }
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);
        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction) => RaycastAll(origin, direction, float.PositiveInfinity);
        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance)
        {
            var hits = new List<RaycastHit2D>();
            var dir = direction.normalized;
            foreach (var c in new List<Collider2D>(PhysicsWorld.colliders2D))
            {
                if (!c.Live || c.gameObject.layer == 2) continue;
                var b = c.bounds;
                var flat = new Bounds(new Vector3(b.center.x, b.center.y, 0), new Vector3(b.size.x, b.size.y, 1));
                if (PhysicsWorld.RayBox(new Vector3(origin.x, origin.y, 0), new Vector3(dir.x, dir.y, 0), flat, out float d) && d <= distance)
                    hits.Add(new RaycastHit2D { collider = c, distance = d, point = origin + dir * d });
            }
            hits.Sort((a, b) => a.distance.CompareTo(b.distance));
            return hits.ToArray();
        }
        /// <summary>The first 2D collider along a 3D ray (as from a camera), met where the ray crosses its plane.</summary>
        public static RaycastHit2D GetRayIntersection(Ray ray)
        {
            var hit = new RaycastHit2D();
            if (Math.Abs(ray.direction.z) < 1e-8f) return hit;
            float best = float.PositiveInfinity;
            foreach (var c in PhysicsWorld.colliders2D)
            {
                if (!c.Live || c.gameObject.layer == 2) continue;
                float d = (c.transform.position.z - ray.origin.z) / ray.direction.z;
                var p = ray.GetPoint(d);
                if (d >= 0 && d < best && c.OverlapPoint(p)) { best = d; hit = new RaycastHit2D { collider = c, distance = d, point = p }; }
            }
            return hit;
        }
        public static Collider2D OverlapPoint(Vector2 point)
        {
            // No layer is skipped here. Unity's Physics2D.OverlapPoint uses the default raycast
            // layers, which leave out the Ignore Raycast layer.
            foreach (var c in PhysicsWorld.colliders2D) if (c.Live && c.OverlapPoint(point)) return c;
            return null;
        }
    }
}

namespace StandIn
{
    using UnityEngine;

    /// <summary>The colliders and bodies of the live scenes, stepped once a frame.</summary>
    public static class PhysicsWorld
    {
        internal static readonly List<Collider> colliders3D = new List<Collider>();
        internal static readonly List<Collider2D> colliders2D = new List<Collider2D>();
        internal static readonly List<Rigidbody2D> bodies = new List<Rigidbody2D>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        static PhysicsWorld() { Engine.ResetSubsystems += () => { colliders3D.Clear(); colliders2D.Clear(); bodies.Clear(); touching.Clear(); }; }

        /// <summary>Ray against a box: the distance to where it enters (0 when it starts inside).</summary>
        internal static bool RayBox(Vector3 o, Vector3 d, Bounds b, out float dist)
        {
            float tmin = 0, tmax = float.PositiveInfinity;
            Vector3 lo = b.min, hi = b.max;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-8f) { if (o[i] < lo[i] || o[i] > hi[i]) { dist = 0; return false; } continue; }
                float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                if (t1 > t2) (t1, t2) = (t2, t1);
                tmin = Math.Max(tmin, t1); tmax = Math.Min(tmax, t2);
                if (tmin > tmax) { dist = 0; return false; }
            }
            dist = tmin;
            return true;
        }

        /// <summary>
        /// Bodies move once per rendered frame, using that frame's time, and non-trigger colliders
        /// are never pushed apart. Unity steps 2D physics in fixed steps and resolves collisions
        /// between solid colliders.
        /// </summary>
        internal static void Step(float dt)
        {
            bodies.RemoveAll(b => b.destroyed);
            colliders2D.RemoveAll(c => c.destroyed);
            colliders3D.RemoveAll(c => c.destroyed);
            foreach (var rb in new List<Rigidbody2D>(bodies))
            {
                if (!rb.gameObject.activeInHierarchy) continue;
                if (rb.moveTo.HasValue) { rb.position = rb.moveTo.Value; rb.moveTo = null; }
                if (rb.isKinematic) { rb.force = Vector2.zero; continue; }
                rb.velocity += (rb.force / rb.mass + Physics2D.gravity * rb.gravityScale) * dt;
                rb.velocity *= 1f / (1f + rb.drag * dt);
                rb.force = Vector2.zero;
                rb.position += rb.velocity * dt;
            }
            Triggers();
        }

        static bool Overlap(Bounds a, Bounds b) => a.min.x <= b.max.x && a.max.x >= b.min.x && a.min.y <= b.max.y && a.max.y >= b.min.y;

        static void Triggers()
        {
            var now = new HashSet<(Collider2D, Collider2D)>();
            var live = colliders2D.FindAll(c => c.Live && c.gameObject.live);
            foreach (var a in live)
            {
                var ra = a.attachedRigidbody;
                if (ra == null) continue;
                foreach (var b in live)
                {
                    if (a == b || !(a.isTrigger || b.isTrigger)) continue;
                    var rb = b.attachedRigidbody;
                    if (rb == ra) continue;
                    if (rb != null && b.GetInstanceID() < a.GetInstanceID()) continue;
                    if (Overlap(a.bounds, b.bounds)) now.Add(a.GetInstanceID() < b.GetInstanceID() ? (a, b) : (b, a));
                }
            }
            foreach (var p in now)
            {
                string msg = touching.Contains(p) ? "OnTriggerStay2D" : "OnTriggerEnter2D";
                Tell(p.Item1, p.Item2, msg);
            }
            foreach (var p in touching)
                if (!now.Contains(p)) Tell(p.Item1, p.Item2, "OnTriggerExit2D");
            touching = now;
        }

        static void Tell(Collider2D a, Collider2D b, string msg)
        {
            if (!a.destroyed && a.gameObject.activeInHierarchy) Engine.SendMessage(a.gameObject, msg, b);
            if (!b.destroyed && b.gameObject.activeInHierarchy) Engine.SendMessage(b.gameObject, msg, a);
        }
    }
}
