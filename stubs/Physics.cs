// Stand-in for Unity's physics (Collider, SphereCollider, BoxCollider, Rigidbody, Rigidbody2D, Physics,
// LayerMask) and the old UnityEngine.NavMeshAgent. It is not PhysX or Box2D: just enough for the game's
// own queries. Boxes stay aligned to the world axes, a moving body collides through its sphere
// colliders, raycasts pass through triggers, and an agent walks straight to its destination (there is
// no nav mesh).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { Force, Impulse }

    public enum ForceMode2D { Force, Impulse }

    public abstract class Collider : Component
    {
        public bool isTrigger;
        // A disabled collider takes no part in raycasts, overlaps or triggers.
        public bool enabled { get; set; } = true;

        public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }

        internal Vector3 Center(Vector3 local) { return transform.position + transform.rotation * local; }

        // The point of this collider nearest to p.
        internal abstract Vector3 Closest(Vector3 p);

        // Distance along the ray to where it enters, or -1 for a miss or a ray that starts inside.
        internal abstract float Enter(Ray ray, out Vector3 normal);

        internal bool Touches(Vector3 p, float radius) { return (Closest(p) - p).magnitude <= radius; }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        /// <summary>
        /// The radius is not scaled by the transform, unlike Unity, where a collider grows with the
        /// object's scale; BoxCollider.size is likewise used unscaled.
        /// </summary>
        public float radius = 0.5f;

        internal Vector3 World { get { return Center(center); } }

        internal override Vector3 Closest(Vector3 p)
        {
            Vector3 d = p - World;
            return d.magnitude <= radius ? p : World + d.normalized * radius;
        }

        internal override float Enter(Ray ray, out Vector3 normal)
        {
            normal = Vector3.zero;
            Vector3 m = ray.origin - World;
            float b = Vector3.Dot(m, ray.direction), c = Vector3.Dot(m, m) - radius * radius;
            float disc = b * b - c;
            if (c <= 0 || b > 0 || disc < 0) return -1;
            float t = -b - (float)Math.Sqrt(disc);
            normal = (ray.origin + ray.direction * t - World).normalized;
            return t;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        internal override Vector3 Closest(Vector3 p)
        {
            Vector3 c = Center(center), h = size / 2;
            return new Vector3(Mathf.Clamp(p.x, c.x - h.x, c.x + h.x), Mathf.Clamp(p.y, c.y - h.y, c.y + h.y), Mathf.Clamp(p.z, c.z - h.z, c.z + h.z));
        }

        internal override float Enter(Ray ray, out Vector3 normal)
        {
            normal = Vector3.zero;
            Vector3 c = Center(center), h = size / 2;
            float[] o = { ray.origin.x - c.x, ray.origin.y - c.y, ray.origin.z - c.z };
            float[] d = { ray.direction.x, ray.direction.y, ray.direction.z };
            float[] e = { h.x, h.y, h.z };
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            int axis = -1;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-8f)
                {
                    if (Math.Abs(o[i]) > e[i]) return -1;
                    continue;
                }
                float t1 = (-e[i] - o[i]) / d[i], t2 = (e[i] - o[i]) / d[i];
                if (t1 > t2) (t1, t2) = (t2, t1);
                if (t1 > near) { near = t1; axis = i; }
                far = Math.Min(far, t2);
            }
            if (near > far || near < 0 || axis < 0) return -1;
            float[] n = new float[3];
            n[axis] = -Math.Sign(d[axis]);
            normal = new Vector3(n[0], n[1], n[2]);
            return near;
        }
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public Vector3 velocity;

        public Vector3 position
        {
            get { return transform.position; }
            set { transform.position = value; }
        }

        public void AddForce(Vector3 force, ForceMode mode)
        {
            // There is no mass, so both modes change velocity as for a mass of 1, where Unity
            // divides by Rigidbody.mass; Force is also scaled by the frame time rather than the
            // fixed physics step.
            velocity += force * (mode == ForceMode.Impulse ? 1 : Engine.FrameSeconds);
        }

        public void MovePosition(Vector3 position)
        {
            // Moves the transform at once, where Unity applies MovePosition during the next
            // physics step.
            transform.position = position;
        }
    }

    // Spins about its own position only: the bonus wheel is pinned at its centre.
    public class Rigidbody2D : Component
    {
        public float inertia = 1;
        public float angularDrag = 0.05f;
        internal float angularVelocity;

        public void AddForceAtPosition(Vector2 force, Vector2 position, ForceMode2D mode)
        {
            Vector2 r = position - (Vector2)transform.position;
            float torque = r.x * force.y - r.y * force.x;
            // Inertia is a plain field here, where Unity computes it from the body's mass and
            // shape.
            angularVelocity += torque / inertia * (mode == ForceMode2D.Impulse ? 1 : Engine.FrameSeconds) * Mathf.Rad2Deg;
        }
    }

    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        private Vector3? target;

        public Vector3 destination
        {
            get { return target ?? transform.position; }
            set { target = value; }
        }

        // Walks on the ground plane and turns to face the way it walks.
        internal void Step(float dt)
        {
            if (target == null) return;
            Vector3 to = target.Value - transform.position;
            to.y = 0;
            if (to.magnitude < 1e-4f) return;
            transform.rotation = Quaternion.LookRotation(to);
            transform.position += to.magnitude <= speed * dt ? to : to.normalized * speed * dt;
        }
    }

    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;
    }

    public struct RaycastHit
    {
        public Vector3 point { get; internal set; }
        public Vector3 normal { get; internal set; }
        public Collider collider { get; internal set; }
        // The Rigidbody's transform where the collider belongs to one, else the collider's own.
        public Transform transform { get { return collider.attachedRigidbody?.transform ?? collider.transform; } }
    }

    public static class LayerMask
    {
        public static int GetMask(params string[] layerNames)
        {
            return layerNames.Select(NameToLayer).Where(l => l >= 0).Aggregate(0, (mask, l) => mask | 1 << l);
        }

        public static int NameToLayer(string layerName)
        {
            return Array.IndexOf(Engine.LayerNames, layerName);
        }
    }

    public static class Physics
    {
        static readonly Vector3 gravity = new Vector3(0, -9.81f, 0);
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        static IEnumerable<Collider> Live()
        {
            return Engine.All<Collider>().Where(c => c.enabled && c.gameObject.activeInHierarchy);
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            ray.direction = ray.direction.normalized;
            hitInfo = default(RaycastHit);
            float best = maxDistance;
            bool hit = false;
            // Every layer is tested, while Unity's overload without a mask skips the Ignore
            // Raycast layer.
            foreach (var c in Live().Where(c => !c.isTrigger))
            {
                float t = c.Enter(ray, out Vector3 normal);
                if (t >= 0 && t <= best)
                {
                    best = t;
                    hit = true;
                    hitInfo = new RaycastHit { point = ray.origin + ray.direction * t, normal = normal, collider = c };
                }
            }
            return hit;
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
        {
            return Live().Where(c => (layerMask & 1 << c.gameObject.layer) != 0 && c.Touches(position, radius)).ToArray();
        }

        internal static void Reset() { touching.Clear(); }

        internal static void Step(float dt)
        {
            foreach (var agent in Engine.All<NavMeshAgent>().Where(a => a.isActiveAndEnabled)) agent.Step(dt);
            // Each live collider with the Rigidbody it belongs to, found once a step.
            var live = Live().Select(c => (collider: c, body: c.attachedRigidbody)).ToList();
            var solid = live.Where(c => !c.collider.isTrigger).ToList();
            foreach (var body in Engine.All<Rigidbody>().Where(b => !b.isKinematic && b.gameObject.activeInHierarchy))
            {
                body.velocity += gravity * dt;
                body.transform.position += body.velocity * dt;
                foreach (var own in body.gameObject.components.OfType<SphereCollider>().Where(s => !s.isTrigger))
                {
                    foreach (var other in solid.Where(o => o.body != body).Select(o => o.collider))
                    {
                        Vector3 c = own.World, p = other.Closest(c), d = c - p;
                        if (d.magnitude >= own.radius) continue;
                        // A centre inside the other is pushed straight up.
                        Vector3 n = d.magnitude > 1e-5f ? d.normalized : Vector3.up;
                        body.transform.position += n * (own.radius - d.magnitude);
                        float into = Vector3.Dot(body.velocity, n);
                        if (into < 0) body.velocity -= n * into;
                        // Resting on something slows sliding to a stop.
                        if (n.y > 0.5f) body.velocity = new Vector3(body.velocity.x * 0.8f, body.velocity.y, body.velocity.z * 0.8f);
                    }
                }
            }
            foreach (var wheel in Engine.All<Rigidbody2D>().Where(b => b.gameObject.activeInHierarchy))
            {
                wheel.transform.localRotation = Quaternion.Euler(0, 0, wheel.angularVelocity * dt) * wheel.transform.localRotation;
                wheel.angularVelocity /= 1 + dt * wheel.angularDrag;
            }
            // Solid contacts send no OnCollisionEnter, and OnTriggerStay and OnTriggerExit are
            // never sent, though Unity sends all three.
            Triggers(live);
        }

        // OnTriggerEnter goes to both sides when a collider starts to overlap a trigger and one of
        // the two has a Rigidbody.
        static void Triggers(List<(Collider collider, Rigidbody body)> live)
        {
            var now = new HashSet<(Collider, Collider)>();
            foreach (var trigger in live.Where(c => c.collider.isTrigger))
            {
                // Only non-trigger colliders are paired with a trigger, while in Unity two
                // overlapping triggers also get OnTriggerEnter when one of them has a Rigidbody.
                foreach (var other in live.Where(c => !c.collider.isTrigger && (c.body != null || trigger.body != null)))
                {
                    if (Overlap(trigger.collider, other.collider)) now.Add((trigger.collider, other.collider));
                }
            }
            foreach (var (trigger, other) in now.Where(pair => !touching.Contains(pair)).ToList())
            {
                Engine.Send(trigger.gameObject, "OnTriggerEnter", other);
                Engine.Send(other.gameObject, "OnTriggerEnter", trigger);
            }
            touching = now;
        }

        static bool Overlap(Collider a, Collider b)
        {
            if (a is SphereCollider s) return b.Touches(s.World, s.radius);
            if (b is SphereCollider t) return a.Touches(t.World, t.radius);
            var x = (BoxCollider)a;
            var y = (BoxCollider)b;
            Vector3 d = x.Center(x.center) - y.Center(y.center), h = (x.size + y.size) / 2;
            return Math.Abs(d.x) <= h.x && Math.Abs(d.y) <= h.y && Math.Abs(d.z) <= h.z;
        }
    }
}
