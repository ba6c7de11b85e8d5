// Stand-in for the engine's physics: boxes aligned to the axes, gravity and drag, push-out, trigger
// and collision enter messages, and raycasts. No friction and no bounce.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class PhysicMaterial : Object
    {
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public PhysicMaterial material;

        // The Rigidbody on this object or the nearest ancestor.
        internal Rigidbody body
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody r = t.GetComponent<Rigidbody>();
                    if (r != null)
                        return r;
                }
                return null;
            }
        }

        internal virtual Vector3 min { get { return transform.position; } }
        internal virtual Vector3 max { get { return transform.position; } }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;

        Vector3 extents
        {
            get
            {
                Vector3 s = transform.localScale;
                return new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), Math.Abs(size.z * s.z)) / 2;
            }
        }

        internal override Vector3 min { get { return transform.position - extents; } }
        internal override Vector3 max { get { return transform.position + extents; } }
    }

    public class Collision
    {
        public GameObject gameObject;
        public Collider collider;
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public float distance;

        public Transform transform { get { return collider == null ? null : collider.transform; } }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public bool isKinematic;
        public bool useGravity = true;
        public float mass = 1;
        public float drag;
        public float angularDrag = 0.05f;

        /// <summary>
        /// Velocity changes at once by force times the frame's delta time here; Unity's default
        /// ForceMode.Force applies the force at its physics step.
        /// </summary>
        public void AddForce(Vector3 force) { velocity += force / mass * Time.deltaTime; }

        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius)
        {
            Vector3 away = transform.position - explosionPosition;
            float distance = away.magnitude;
            if (distance > explosionRadius)
                return;
            Vector3 direction = distance == 0 ? Vector3.up : away / distance;
            velocity += direction * explosionForce * (1 - distance / explosionRadius) / mass * Time.deltaTime;
        }

        public void AddTorque(Vector3 torque) { angularVelocity += torque / mass * Time.deltaTime; }
    }

    public static class Physics
    {
        internal static HashSet<(Collider, Collider)> Contacts = new HashSet<(Collider, Collider)>();
        static readonly Vector3 gravity = new Vector3(0, -9.81f, 0);
        const float touch = 1e-3f;

        static List<Collider> Colliders()
        {
            var found = new List<Collider>();
            foreach (GameObject go in Scene.Objects)
                if (go.activeInHierarchy && !go.pendingDestroy)
                    found.AddRange(go.components.OfType<Collider>().Where(c => c.enabled));
            return found;
        }

        // Runs once a frame, after FixedUpdate.
        internal static void Step()
        {
            // One step per frame with the frame's delta time; Unity steps at fixedDeltaTime, which
            // can mean several steps or none in a frame.
            float dt = Time.deltaTime;
            var bodies = new List<Rigidbody>();
            foreach (GameObject go in Scene.Objects.ToList())
                if (go.activeInHierarchy && !go.pendingDestroy)
                    bodies.AddRange(go.components.OfType<Rigidbody>().Where(b => !b.isKinematic));
            List<Collider> colliders = Colliders();
            foreach (Rigidbody b in bodies)
            {
                if (b.useGravity)
                    b.velocity += gravity * dt;
                b.velocity *= Math.Max(0, 1 - b.drag * dt);
                b.angularVelocity *= Math.Max(0, 1 - b.angularDrag * dt);
                Transform t = b.transform;
                t.position += b.velocity * dt;
                t.rotation = Quaternion.Euler(b.angularVelocity * Mathf.Rad2Deg * dt) * t.rotation;
                foreach (Collider own in b.gameObject.components.OfType<Collider>().Where(c => c.enabled && !c.isTrigger).ToList())
                    foreach (Collider other in colliders)
                        if (other != own && !other.isTrigger && other.body != b)
                            PushOut(own, other, b);
            }
            Contact(colliders);
        }

        static void PushOut(Collider own, Collider other, Rigidbody b)
        {
            Vector3 aMin = own.min, aMax = own.max, bMin = other.min, bMax = other.max;
            float[] push = new float[3];
            float best = float.MaxValue;
            int axis = -1;
            for (int i = 0; i < 3; i++)
            {
                float up = Get(bMax, i) - Get(aMin, i);
                float down = Get(aMax, i) - Get(bMin, i);
                if (up <= 0 || down <= 0)
                    return;
                push[i] = up < down ? up : -down;
                if (Math.Abs(push[i]) < best)
                {
                    best = Math.Abs(push[i]);
                    axis = i;
                }
            }
            Vector3 move = Vector3.zero;
            Set(ref move, axis, push[axis]);
            b.transform.position += move;
            Vector3 v = b.velocity;
            if (Get(v, axis) * push[axis] < 0)
                Set(ref v, axis, 0);
            b.velocity = v;
        }

        static float Get(Vector3 v, int axis) { return axis == 0 ? v.x : axis == 1 ? v.y : v.z; }

        static void Set(ref Vector3 v, int axis, float value)
        {
            if (axis == 0) v.x = value;
            else if (axis == 1) v.y = value;
            else v.z = value;
        }

        static bool Touching(Collider a, Collider b)
        {
            Vector3 aMin = a.min, aMax = a.max, bMin = b.min, bMax = b.max;
            for (int i = 0; i < 3; i++)
                if (Get(aMin, i) > Get(bMax, i) + touch || Get(bMin, i) > Get(aMax, i) + touch)
                    return false;
            return true;
        }

        // Sends the enter messages for pairs that were not in contact at the last step.
        static void Contact(List<Collider> colliders)
        {
            var now = new HashSet<(Collider, Collider)>();
            var entered = new List<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], c = colliders[j];
                    Rigidbody ab = a.body, cb = c.body;
                    if ((ab == null && cb == null) || ab == cb || !Touching(a, c))
                        continue;
                    now.Add((a, c));
                    if (!Contacts.Contains((a, c)) && !Contacts.Contains((c, a)))
                        entered.Add((a, c));
                }
            Contacts = now;
            foreach ((Collider a, Collider c) in entered)
            {
                if (a.isTrigger || c.isTrigger)
                {
                    Send(a.gameObject, "OnTriggerEnter", c);
                    Send(c.gameObject, "OnTriggerEnter", a);
                }
                else if ((a.body != null && !a.body.isKinematic) || (c.body != null && !c.body.isKinematic))
                {
                    Send(a.gameObject, "OnCollisionEnter", new Collision { gameObject = c.gameObject, collider = c });
                    Send(c.gameObject, "OnCollisionEnter", new Collision { gameObject = a.gameObject, collider = a });
                }
            }
        }

        static void Send(GameObject go, string message, object argument)
        {
            if (go.pendingDestroy || !go.activeInHierarchy)
                return;
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
                Scene.Send(mb, message, argument);
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            return Raycast(ray.origin, ray.direction, out hitInfo, float.PositiveInfinity);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
        {
            return Raycast(origin, direction, out hitInfo, float.PositiveInfinity);
        }

        // The nearest box the ray enters within maxDistance; a box holding the origin strictly
        // inside is not hit.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            Vector3 d = direction.normalized;
            float nearest = float.PositiveInfinity;
            foreach (Collider c in Colliders())
            {
                Vector3 min = c.min, max = c.max;
                float enter = 0, exit = float.PositiveInfinity;
                bool inside = true, miss = false;
                for (int i = 0; i < 3 && !miss; i++)
                {
                    float o = Get(origin, i), dir = Get(d, i), lo = Get(min, i), hi = Get(max, i);
                    if (o <= lo || o >= hi)
                        inside = false;
                    if (Math.Abs(dir) < 1e-8f)
                    {
                        if (o < lo || o > hi)
                            miss = true;
                        continue;
                    }
                    float t1 = (lo - o) / dir, t2 = (hi - o) / dir;
                    enter = Math.Max(enter, Math.Min(t1, t2));
                    exit = Math.Min(exit, Math.Max(t1, t2));
                }
                if (miss || inside || enter > exit || enter > maxDistance || enter >= nearest)
                    continue;
                nearest = enter;
                hitInfo = new RaycastHit { collider = c, point = origin + d * enter, distance = enter };
            }
            return hitInfo.collider != null;
        }
    }
}
