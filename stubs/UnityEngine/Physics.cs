// Stand-in for the engine's physics, kept plain: rigidbodies move by gravity, forces and
// velocity; a MeshCollider is a flat ground; spheres and capsules report overlaps, and two solid
// moving bodies are pushed apart; contacts send the OnTrigger*/OnCollision* messages.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        private bool kinematic;
        private Vector3 force;
        private Vector3 impulse;
        internal bool grounded;

        public float mass = 1f;
        public Vector3 velocity;
        public bool useGravity = true;

        // No rotation is simulated, so this is only kept for the scripts.
        public bool freezeRotation;

        // Becoming kinematic drops the velocity and any unapplied force.
        public bool isKinematic
        {
            get => kinematic;
            set
            {
                kinematic = value;
                if (value)
                {
                    velocity = Vector3.zero;
                    force = impulse = Vector3.zero;
                }
            }
        }

        public Vector3 position
        {
            get => transform.position;
            set => transform.position = value;
        }

        public Quaternion rotation
        {
            get => transform.rotation;
            set => transform.rotation = value;
        }

        // Force and Acceleration act over the next physics step; Impulse and VelocityChange at once.
        public void AddForce(Vector3 f, ForceMode mode = ForceMode.Force)
        {
            switch (mode)
            {
                case ForceMode.Force: force += f; break;
                case ForceMode.Acceleration: force += f * mass; break;
                case ForceMode.Impulse: impulse += f; break;
                default: impulse += f * mass; break;
            }
        }

        // Applied at the next physics step.
        // A body that is not kinematic is moved at once, as the engine teleports it.
        public void MovePosition(Vector3 p)
        {
            transform.position = p;
        }

        public void MoveRotation(Quaternion r)
        {
            // The rotation is set on the transform at once, while Unity applies MoveRotation
            // during the next physics step.
            transform.rotation = r;
        }

        /// <summary>
        /// Only the last step's ground contact and a speed under 0.01 m/s decide this, not Unity's
        /// mass-normalized energy threshold.
        /// </summary>
        public bool IsSleeping() => !kinematic && grounded && velocity.sqrMagnitude < 1e-4f;

        internal void Integrate(float dt)
        {
            if (!kinematic)
            {
                float m = mass > 0f ? mass : 1f;
                velocity += (force * dt + impulse) / m;
                if (useGravity)
                {
                    velocity += Physics.gravity * dt;
                }
                transform.position += velocity * dt;
            }
            force = impulse = Vector3.zero;
            grounded = false;
        }

        // Lifts the body out of the ground: a fall faster than 1 m/s bounces back at 30 % and
        // loses 20 % of its sliding speed; slower, it stops falling and slides to a stop at 3 m/s².
        internal void Land(float depth, float dt)
        {
            transform.position += new Vector3(0f, depth, 0f);
            grounded = true;
            // Unity's default physics material has no bounciness, so the 30 % rebound here has no
            // counterpart there.
            if (velocity.y < -1f)
            {
                velocity = new Vector3(velocity.x * 0.8f, -velocity.y * 0.3f, velocity.z * 0.8f);
                return;
            }
            Vector3 slide = new Vector3(velocity.x, 0f, velocity.z);
            float speed = slide.magnitude;
            float left = Math.Max(0f, speed - 3f * dt);
            velocity = speed > 0f ? slide * (left / speed) : Vector3.zero;
        }
    }

    public class Collider : Component
    {
        public bool isTrigger;
        public bool enabled = true;

        // The rigidbody on this object or the nearest parent.
        public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>();

        internal virtual bool IsGround => false;

        // The shape as a segment with a radius (a sphere has a zero-length segment).
        internal virtual void Shape(out Vector3 a, out Vector3 b, out float r)
        {
            a = b = transform.position;
            r = 0f;
        }

        internal float Bottom()
        {
            Shape(out Vector3 a, out Vector3 b, out float r);
            return Math.Min(a.y, b.y) - r;
        }
    }

    public class SphereCollider : Collider
    {
        /// <summary>
        /// The radius is used as given with no scale applied, while Unity scales it by the object's
        /// largest scale axis.
        /// </summary>
        public float radius = 0.5f;
        public Vector3 center;

        internal override void Shape(out Vector3 a, out Vector3 b, out float r)
        {
            a = b = transform.position + transform.rotation * center;
            r = radius;
        }
    }

    // Upright along the object's local y; height includes both end caps.
    public class CapsuleCollider : Collider
    {
        public float radius = 0.5f;
        public float height = 2f;
        public Vector3 center;

        internal override void Shape(out Vector3 a, out Vector3 b, out float r)
        {
            Vector3 c = transform.position + transform.rotation * center;
            Vector3 half = transform.up * Math.Max(0f, height * 0.5f - radius);
            a = c - half;
            b = c + half;
            r = radius;
        }
    }

    // Stands in for the mesh collider of the field's plane: an endless flat ground at the
    // object's height, facing up.
    public class MeshCollider : Collider
    {
        internal override bool IsGround => true;
    }

    /// <summary>
    /// Carries only the collider that was hit, while Unity's Collision also gives contact points,
    /// relative velocity and impulse.
    /// </summary>
    public class Collision
    {
        internal Collision(Collider other)
        {
            collider = other;
        }

        // The collider that was hit.
        public Collider collider { get; }
    }

    public struct Ray
    {
        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }

        public Vector3 origin { get; }
        public Vector3 direction { get; }
    }

    /// <summary>
    /// Has no normal, unlike Unity's RaycastHit.
    /// </summary>
    public struct RaycastHit
    {
        public Vector3 point { get; internal set; }
        public float distance { get; internal set; }
        public Collider collider { get; internal set; }
        public Transform transform => collider == null ? null : collider.transform;
    }

    public static class Physics
    {
        /// <summary>
        /// Unity's default value, but fixed: unlike Unity's Physics.gravity, scripts can neither
        /// read nor set it.
        /// </summary>
        internal static readonly Vector3 gravity = new Vector3(0f, -9.81f, 0f);
        private const float Touch = 0.01f;
        private static Dictionary<(Collider, Collider), bool> touching = new Dictionary<(Collider, Collider), bool>();

        // The nearest collider on the mask's layers that the ray meets within maxDistance
        // (triggers included, shapes the ray starts inside skipped).
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default;
            float best = float.MaxValue;
            foreach (Collider c in Live())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0)
                {
                    continue;
                }
                float t = c.IsGround ? GroundHit(c, ray) : March(c, ray, maxDistance);
                if (t >= 0f && t <= maxDistance && t < best)
                {
                    best = t;
                    hitInfo = new RaycastHit { point = ray.origin + ray.direction * t, distance = t, collider = c };
                }
            }
            return hitInfo.collider != null;
        }

        private static float GroundHit(Collider g, Ray ray)
        {
            float h = g.transform.position.y;
            if (Math.Abs(ray.direction.y) < 1e-8f)
            {
                return -1f;
            }
            // A ray from below the plane also hits it here, while Unity's raycasts don't hit a
            // mesh from its back face.
            return (h - ray.origin.y) / ray.direction.y;
        }

        private static float March(Collider c, Ray ray, float maxDistance)
        {
            c.Shape(out Vector3 a, out Vector3 b, out float r);
            float t = 0f;
            // Sphere tracing: each step moves forward by the gap to the shape, so a ray that only
            // grazes the shape may use up its 200 steps or pass maxDistance and report no hit,
            // where Unity gives the exact hit.
            for (int i = 0; i < 200 && t <= maxDistance; i++)
            {
                float d = (ray.origin + ray.direction * t - ClosestOnSegment(a, b, ray.origin + ray.direction * t)).magnitude - r;
                if (d < 1e-4f)
                {
                    return i == 0 ? -1f : t;
                }
                t += d;
            }
            return -1f;
        }

        private static List<Collider> Live()
        {
            List<Collider> list = new List<Collider>();
            foreach (GameObject go in Engine.scene)
            {
                foreach (Component comp in go.components)
                {
                    if (comp is Collider c && c.enabled)
                    {
                        list.Add(c);
                    }
                }
            }
            return list;
        }

        internal static void Reset()
        {
            touching.Clear();
        }

        // One fixed step after the scripts' FixedUpdate: move, hold bodies on the ground, then
        // send contact messages.
        internal static void Simulate(float dt)
        {
            List<Rigidbody> bodies = new List<Rigidbody>();
            foreach (GameObject go in Engine.scene)
            {
                Rigidbody rb = go.GetComponent<Rigidbody>();
                if (rb != null)
                {
                    bodies.Add(rb);
                    rb.Integrate(dt);
                }
            }
            List<Collider> colliders = Live();
            List<Collider> grounds = colliders.FindAll(c => c.IsGround && !c.isTrigger);
            foreach (Rigidbody rb in bodies)
            {
                if (rb.isKinematic || grounds.Count == 0)
                {
                    continue;
                }
                float bottom = float.MaxValue;
                foreach (Collider c in colliders)
                {
                    if (!c.IsGround && !c.isTrigger && c.attachedRigidbody == rb)
                    {
                        bottom = Math.Min(bottom, c.Bottom());
                    }
                }
                foreach (Collider g in grounds)
                {
                    float depth = g.transform.position.y - bottom;
                    if (bottom != float.MaxValue && depth > 0f)
                    {
                        rb.Land(depth, dt);
                        bottom += depth;
                    }
                }
            }
            Contacts(colliders);
            Separate();
        }

        // Two solid bodies that both move by physics are pushed apart across the field, the
        // lighter one the more, so bodies don't stand inside each other.
        private static void Separate()
        {
            foreach (var pair in touching)
            {
                Rigidbody ra = pair.Key.Item1.attachedRigidbody, rb = pair.Key.Item2.attachedRigidbody;
                pair.Key.Item1.Shape(out Vector3 a0, out Vector3 a1, out float sa);
                pair.Key.Item2.Shape(out Vector3 b0, out Vector3 b1, out float sb);
                // Only pairs of non-kinematic bodies are pushed apart, and their velocities are
                // left as they are, while Unity also keeps moving bodies out of static and
                // kinematic colliders.
                if (pair.Value || ra == null || rb == null || ra.isKinematic || rb.isKinematic || sa == 0f || sb == 0f)
                {
                    continue;
                }
                Vector3 d = (b0 + b1 - a0 - a1) * 0.5f;
                d.y = 0f;
                float overlap = sa + sb - d.magnitude;
                if (overlap <= 0f)
                {
                    continue;
                }
                Vector3 n = d.magnitude > 1e-4f ? d / d.magnitude : Vector3.right;
                float share = ra.mass / (ra.mass + rb.mass);
                ra.transform.position -= n * overlap * (1f - share);
                rb.transform.position += n * overlap * share;
            }
        }

        private static void Contacts(List<Collider> colliders)
        {
            Dictionary<(Collider, Collider), bool> now = new Dictionary<(Collider, Collider), bool>();
            Rigidbody[] owners = colliders.ConvertAll(c => c.attachedRigidbody).ToArray();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    Rigidbody ra = owners[i], rb = owners[j];
                    if (a.IsGround && b.IsGround || ra != null && ra == rb || a.transform.root == b.transform.root)
                    {
                        continue;
                    }
                    // As in the engine: a trigger pair needs a rigidbody on one side, a collision
                    // pair a non-kinematic one.
                    bool trigger = a.isTrigger || b.isTrigger;
                    bool dynamic = ra != null && !ra.isKinematic || rb != null && !rb.isKinematic;
                    if (trigger ? ra == null && rb == null : !dynamic)
                    {
                        continue;
                    }
                    if (Overlap(a, b))
                    {
                        now[a.id < b.id ? (a, b) : (b, a)] = trigger;
                    }
                }
            }
            Dictionary<(Collider, Collider), bool> before = touching;
            touching = now;
            foreach (var pair in before)
            {
                if (!now.TryGetValue(pair.Key, out bool t) || t != pair.Value)
                {
                    Send(pair.Key, pair.Value, "Exit");
                }
            }
            foreach (var pair in now)
            {
                bool stay = before.TryGetValue(pair.Key, out bool t) && t == pair.Value;
                Send(pair.Key, pair.Value, stay ? "Stay" : "Enter");
            }
        }

        private static bool Overlap(Collider a, Collider b)
        {
            if (a.IsGround || b.IsGround)
            {
                Collider g = a.IsGround ? a : b;
                return (a.IsGround ? b : a).Bottom() <= g.transform.position.y + Touch;
            }
            a.Shape(out Vector3 a0, out Vector3 a1, out float ar);
            b.Shape(out Vector3 b0, out Vector3 b1, out float br);
            return SegmentDistance(a0, a1, b0, b1) <= ar + br;
        }

        private static Vector3 ClosestOnSegment(Vector3 a, Vector3 b, Vector3 p)
        {
            Vector3 ab = b - a;
            float len = ab.sqrMagnitude;
            float t = len < 1e-12f ? 0f : Math.Clamp(Vector3.Dot(p - a, ab) / len, 0f, 1f);
            return a + ab * t;
        }

        // Closest distance between segments p0-p1 and q0-q1 (clamped closest-point parameters).
        private static float SegmentDistance(Vector3 p0, Vector3 p1, Vector3 q0, Vector3 q1)
        {
            Vector3 d1 = p1 - p0, d2 = q1 - q0, r = p0 - q0;
            float a = d1.sqrMagnitude, e = d2.sqrMagnitude, f = Vector3.Dot(d2, r);
            float s, t;
            if (a < 1e-12f && e < 1e-12f)
            {
                return r.magnitude;
            }
            if (a < 1e-12f)
            {
                s = 0f;
                t = Math.Clamp(f / e, 0f, 1f);
            }
            else
            {
                float c = Vector3.Dot(d1, r);
                if (e < 1e-12f)
                {
                    t = 0f;
                    s = Math.Clamp(-c / a, 0f, 1f);
                }
                else
                {
                    float b = Vector3.Dot(d1, d2), denom = a * e - b * b;
                    s = denom > 1e-12f ? Math.Clamp((b * f - c * e) / denom, 0f, 1f) : 0f;
                    t = (b * s + f) / e;
                    if (t < 0f)
                    {
                        t = 0f;
                        s = Math.Clamp(-c / a, 0f, 1f);
                    }
                    else if (t > 1f)
                    {
                        t = 1f;
                        s = Math.Clamp((b - c) / a, 0f, 1f);
                    }
                }
            }
            return (p0 + d1 * s - (q0 + d2 * t)).magnitude;
        }

        // A trigger on either side sends OnTrigger<phase>(other), else OnCollision<phase>(collision),
        // to each collider's object and to its rigidbody's object.
        private static void Send((Collider, Collider) pair, bool trigger, string phase)
        {
            Deliver(pair.Item1, pair.Item2, trigger, phase);
            Deliver(pair.Item2, pair.Item1, trigger, phase);
        }

        private static void Deliver(Collider self, Collider other, bool trigger, string phase)
        {
            string message = (trigger ? "OnTrigger" : "OnCollision") + phase;
            object arg = trigger ? other : new Collision(other);
            Engine.SendMessage(self.gameObject, message, arg);
            Rigidbody body = self.attachedRigidbody;
            if (body != null && body.gameObject != self.gameObject)
            {
                Engine.SendMessage(body.gameObject, message, arg);
            }
        }
    }
}
