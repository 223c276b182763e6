// Stand-in for part of Unity (UnityEngine physics: colliders, CharacterController, trigger
// messages, raycasts and layers; UnityEngine.AI's NavMeshAgent), written from this project's
// callers. Shapes are spheres, upright capsules and axis-aligned boxes; nothing collides, it only
// overlaps and is hit by rays.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// A vertical segment from a to b with a radius, or a box from a (min) to b (max).
    /// </summary>
    internal struct Shape
    {
        public bool box;
        public Vector3 a, b;
        public float radius;
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger;
        public Vector3 center;

        internal virtual Shape GetShape()
        {
            Vector3 c = transform.TransformPoint(center);
            return new Shape { a = c, b = c };
        }

        internal Shape Capsule(float radius, float height)
        {
            Vector3 scale = transform.lossyScale;
            Vector3 c = transform.TransformPoint(center);
            float r = radius * Math.Max(Math.Abs(scale.x), Math.Abs(scale.z));
            float half = Math.Max(height * Math.Abs(scale.y) / 2 - r, 0);
            return new Shape { a = c - Vector3.up * half, b = c + Vector3.up * half, radius = r };
        }

        internal bool Live => enabled && !destroyed && gameObject.activeInHierarchy;
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;

        internal override Shape GetShape()
        {
            Vector3 scale = transform.lossyScale;
            Shape shape = base.GetShape();
            shape.radius = radius * Math.Max(Math.Abs(scale.x), Math.Max(Math.Abs(scale.y), Math.Abs(scale.z)));
            return shape;
        }
    }

    public class CapsuleCollider : Collider
    {
        public float radius = 0.5f;
        public float height = 2f;

        internal override Shape GetShape() => Capsule(radius, height);
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;

        internal override Shape GetShape()
        {
            Vector3 c = transform.TransformPoint(center);
            Vector3 half = Vector3.Scale(size, transform.lossyScale) / 2;
            half = new Vector3(Math.Abs(half.x), Math.Abs(half.y), Math.Abs(half.z));
            return new Shape { box = true, a = c - half, b = c + half };
        }
    }

    public class CharacterController : Collider
    {
        public float radius = 0.5f;
        public float height = 2f;

        internal override Shape GetShape() => Capsule(radius, height);

        /// <summary>
        /// Returns nothing here and passes through other colliders, where Unity's Move returns
        /// CollisionFlags.
        /// </summary>
        public void Move(Vector3 motion)
        {
            if (Live)
                transform.position += motion;
        }
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; internal set; }
        public float distance { get; internal set; }
    }

    public static class LayerMask
    {
        private static List<string> layers = new List<string> { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI" };

        /// <summary>
        /// A name that is not one of Unity's built-in layers gets the next free user layer.
        /// </summary>
        public static int NameToLayer(string layerName)
        {
            // Unity returns -1 for a name that is not defined instead of adding it.
            if (!layers.Contains(layerName))
                layers.Add(layerName);
            return layers.IndexOf(layerName);
        }

        public static int GetMask(params string[] layerNames) => layerNames.Aggregate(0, (mask, n) => mask | 1 << NameToLayer(n));
    }

    public static class Physics
    {
        private static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask) => Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask);

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = RaycastAll(origin, direction, maxDistance, layerMask).OrderBy(h => h.distance).FirstOrDefault();
            return hitInfo.collider != null;
        }

        /// <summary>
        /// A ray that starts inside a collider does not hit it.
        /// </summary>
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance, int layerMask)
        {
            Vector3 d = direction.normalized;
            List<RaycastHit> hits = new List<RaycastHit>();
            foreach (Collider collider in Host.Live<Collider>().Where(c => c.enabled && (layerMask & 1 << c.gameObject.layer) != 0))
            {
                float t = Intersect(collider.GetShape(), origin, d);
                if (t >= 0 && t <= maxDistance)
                    hits.Add(new RaycastHit { collider = collider, point = origin + d * t, distance = t });
            }
            return hits.ToArray();
        }

        /// <summary>
        /// Distance along the ray to the shape, or -1 for a miss.
        /// </summary>
        private static float Intersect(Shape s, Vector3 o, Vector3 d)
        {
            if (s.box)
            {
                float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
                for (int axis = 0; axis < 3; axis++)
                {
                    float origin = Axis(o, axis), dir = Axis(d, axis), min = Axis(s.a, axis), max = Axis(s.b, axis);
                    if (Math.Abs(dir) < 1e-9f)
                    {
                        if (origin < min || origin > max)
                            return -1;
                        continue;
                    }
                    float t1 = (min - origin) / dir, t2 = (max - origin) / dir;
                    enter = Math.Max(enter, Math.Min(t1, t2));
                    exit = Math.Min(exit, Math.Max(t1, t2));
                }
                return enter >= 0 && enter <= exit ? enter : -1;
            }

            Vector3 closest = new Vector3(s.a.x, Mathf.Clamp(o.y, s.a.y, s.b.y), s.a.z);
            if ((o - closest).sqrMagnitude <= s.radius * s.radius)
                return -1;
            float best = Math.Min(Sphere(s.a, s.radius, o, d), Sphere(s.b, s.radius, o, d));
            float a = d.x * d.x + d.z * d.z;
            if (a > 1e-9f)
            {
                float ox = o.x - s.a.x, oz = o.z - s.a.z;
                float b = ox * d.x + oz * d.z, c = ox * ox + oz * oz - s.radius * s.radius;
                float disc = b * b - a * c;
                float t = disc >= 0 ? (-b - MathF.Sqrt(disc)) / a : -1;
                float y = o.y + d.y * t;
                if (t >= 0 && y >= s.a.y && y <= s.b.y)
                    best = Math.Min(best, t);
            }
            return float.IsPositiveInfinity(best) ? -1 : best;
        }

        private static float Sphere(Vector3 center, float radius, Vector3 o, Vector3 d)
        {
            Vector3 oc = o - center;
            float b = Vector3.Dot(oc, d), disc = b * b - (oc.sqrMagnitude - radius * radius);
            float t = disc >= 0 ? -b - MathF.Sqrt(disc) : -1;
            return t >= 0 ? t : float.PositiveInfinity;
        }

        private static float Axis(Vector3 v, int axis) => axis == 0 ? v.x : axis == 1 ? v.y : v.z;

        private static bool Overlap(Shape p, Shape q)
        {
            if (p.box && q.box)
                return p.a.x <= q.b.x && q.a.x <= p.b.x && p.a.y <= q.b.y && q.a.y <= p.b.y && p.a.z <= q.b.z && q.a.z <= p.b.z;
            if (p.box)
                return Overlap(q, p);
            float gap = Math.Max(Math.Max(q.a.y - p.b.y, p.a.y - q.b.y), 0), dx, dz, reach;
            if (q.box)
            {
                dx = Math.Max(Math.Max(q.a.x - p.a.x, p.a.x - q.b.x), 0);
                dz = Math.Max(Math.Max(q.a.z - p.a.z, p.a.z - q.b.z), 0);
                reach = p.radius;
            }
            else
            {
                dx = p.a.x - q.a.x;
                dz = p.a.z - q.a.z;
                reach = p.radius + q.radius;
            }
            return dx * dx + dz * dz + gap * gap <= reach * reach;
        }

        /// <summary>
        /// Sends OnTriggerEnter and OnTriggerExit for pairs with a trigger that start or stop
        /// overlapping; a pair whose collider was switched off is dropped without a message.
        /// </summary>
        internal static void UpdateTriggers()
        {
            List<Collider> colliders = Host.Live<Collider>().Where(c => c.enabled).ToList();
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                    if ((colliders[i].isTrigger || colliders[j].isTrigger) && colliders[i].transform.root != colliders[j].transform.root
                        && Overlap(colliders[i].GetShape(), colliders[j].GetShape()))
                        now.Add((colliders[i], colliders[j]));

            foreach ((Collider a, Collider b) in touching.Where(pair => !now.Contains(pair)).ToList())
                if (a.Live && b.Live)
                    Notify(a, b, "OnTriggerExit");
            // OnTriggerStay is never sent here, unlike Unity, which sends it on every physics step
            // while a pair overlaps.
            foreach ((Collider a, Collider b) in now.Where(pair => !touching.Contains(pair)).ToList())
                Notify(a, b, "OnTriggerEnter");
            touching = now;
        }

        private static void Notify(Collider a, Collider b, string message)
        {
            foreach (MonoBehaviour script in a.gameObject.components.OfType<MonoBehaviour>().ToList())
                Host.Send(script, message, b);
            foreach (MonoBehaviour script in b.gameObject.components.OfType<MonoBehaviour>().ToList())
                Host.Send(script, message, a);
        }
    }
}

namespace UnityEngine.AI
{
    /// <summary>
    /// There is no navmesh: the agent walks straight toward its destination at its speed.
    /// </summary>
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        private Vector3? target;

        public Vector3 destination
        {
            get => target ?? transform.position;
            set => target = value;
        }

        public Vector3 velocity { get; set; }

        public void Move(Vector3 offset)
        {
            if (enabled)
                transform.position += offset;
        }

        internal void Advance()
        {
            if (!enabled || target == null || Time.deltaTime <= 0)
                return;
            Vector3 to_target = target.Value - transform.position;
            // Height is never changed and the agent moves at full speed at once, where a Unity
            // agent follows the navmesh surface and speeds up according to its acceleration.
            to_target.y = 0;
            Vector3 motion = to_target.normalized * Mathf.Min(speed * Time.deltaTime, to_target.magnitude);
            transform.position += motion;
            velocity = motion / Time.deltaTime;
        }
    }
}
