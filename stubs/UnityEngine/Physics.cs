// Stand-in for Unity's engine: plain physics (rigid bodies, box colliders, contact messages, raycasts, particle hits).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Unity's ForceMode also has VelocityChange and Acceleration, which this stub lacks; AddForce
    /// and AddTorque do nothing for any other mode value.
    /// </summary>
    public enum ForceMode { Force = 0, Impulse = 1 }

    [Flags]
    public enum RigidbodyConstraints
    {
        FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
        FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64
    }

    public class Rigidbody : Component
    {
        Vector3 force, torque; // accelerations gathered until the next step

        public Vector3 velocity { get; set; }
        internal Vector3 angularVelocity { get; set; } // radians per second about world axes
        public float mass { get; set; } = 1f;
        public float drag { get; set; }
        internal float angularDrag { get; set; } = 0.05f;
        public bool useGravity { get; set; } = true;
        public bool isKinematic { get; set; }
        public RigidbodyConstraints constraints { get; set; }

        // A kinematic body takes no forces, as in Unity.
        public void AddForce(Vector3 force, ForceMode mode)
        {
            if (isKinematic) return;
            switch (mode)
            {
                case ForceMode.Force: this.force += force / mass; break;
                case ForceMode.Impulse: velocity += force / mass; break;
            }
        }
        public void AddForce(float x, float y, float z, ForceMode mode) => AddForce(new Vector3(x, y, z), mode);

        // The mass stands in for the inertia.
        public void AddTorque(Vector3 torque, ForceMode mode)
        {
            if (isKinematic) return;
            switch (mode)
            {
                case ForceMode.Force: this.torque += torque / mass; break;
                case ForceMode.Impulse: angularVelocity += torque / mass; break;
            }
        }
        public void AddTorque(float x, float y, float z, ForceMode mode) => AddTorque(new Vector3(x, y, z), mode);

        Vector3 Freeze(Vector3 v, RigidbodyConstraints x, RigidbodyConstraints y, RigidbodyConstraints z) => new Vector3(
            (constraints & x) != 0 ? 0 : v.x, (constraints & y) != 0 ? 0 : v.y, (constraints & z) != 0 ? 0 : v.z);

        internal void Step(float dt)
        {
            Vector3 accel = force + (useGravity ? Physics.gravity : Vector3.zero), angularAccel = torque;
            force = torque = Vector3.zero;
            if (isKinematic) return;
            Vector3 v = (velocity + accel * dt) * (1f / (1f + drag * dt));
            velocity = Freeze(v, RigidbodyConstraints.FreezePositionX, RigidbodyConstraints.FreezePositionY, RigidbodyConstraints.FreezePositionZ);
            Vector3 w = (angularVelocity + angularAccel * dt) * (1f / (1f + angularDrag * dt));
            angularVelocity = Freeze(w, RigidbodyConstraints.FreezeRotationX, RigidbodyConstraints.FreezeRotationY, RigidbodyConstraints.FreezeRotationZ);
            // Touching bodies are not pushed apart: positions change only through velocity, unlike
            // Unity, whose solver separates colliding bodies.
            transform.position += velocity * dt;
            if (angularVelocity != Vector3.zero)
                transform.rotation = Quaternion.AngleAxis(angularVelocity.magnitude * dt * Mathf.Rad2Deg, angularVelocity) * transform.rotation;
        }

        internal override void CopyFrom(Component source, Func<Object, Object> remap)
        {
            var r = (Rigidbody)source;
            velocity = r.velocity; angularVelocity = r.angularVelocity; mass = r.mass; drag = r.drag; angularDrag = r.angularDrag;
            useGravity = r.useGravity; isKinematic = r.isKinematic; constraints = r.constraints;
        }
    }

    // Every collider is an axis-aligned box of its transform's lossyScale around its position.
    public class Collider : Component
    {
        internal bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
        internal Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>();

        internal virtual Vector3 BoxSize => Vector3.one;

        public Bounds bounds
        {
            get
            {
                Vector3 s = Vector3.Scale(transform.lossyScale, BoxSize);
                return new Bounds(transform.position, new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)));
            }
        }

        internal override void CopyFrom(Component source, Func<Object, Object> remap)
        {
            var c = (Collider)source;
            enabled = c.enabled;
            isTrigger = c.isTrigger;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size { get; set; } = Vector3.one;

        /// <summary>
        /// The box is centred on the transform and ignores its rotation; Unity's BoxCollider also
        /// has a center offset and turns with the object.
        /// </summary>
        internal override Vector3 BoxSize => size;

        internal override void CopyFrom(Component source, Func<Object, Object> remap)
        {
            base.CopyFrom(source, remap);
            size = ((BoxCollider)source).size;
        }
    }

    public class Collision
    {
        internal Collision(Collider other) { collider = other; }

        public Collider collider { get; }
        public GameObject gameObject => collider.gameObject;
    }

    public struct RaycastHit
    {
        internal RaycastHit(Collider collider, float distance)
        {
            this.collider = collider;
            this.distance = distance;
        }

        public Collider collider { get; }
        internal float distance { get; }
    }

    public class ParticleSystem : Component { }

    public static class Physics
    {
        class Contact { public Collider a, b; public bool trigger; }

        static Dictionary<(int, int), Contact> contacts = new Dictionary<(int, int), Contact>();
        static HashSet<(int, int)> particleContacts = new HashSet<(int, int)>();

        internal static Vector3 gravity { get; set; } = new Vector3(0, -9.81f, 0);

        static Collider[] ActiveColliders() =>
            Engine.SceneObjects().SelectMany(go => go.components.OfType<Collider>()).Where(c => c.enabled).ToArray();

        internal static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity) =>
            Raycast(new Ray(origin, direction), out hitInfo, maxDistance);

        // The nearest box the ray enters within maxDistance; as in Unity, a box around the origin is not hit.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            bool found = false;
            foreach (Collider c in ActiveColliders())
            {
                float d = Enter(c.bounds, ray);
                if (d >= 0 && d <= maxDistance && (!found || d < hitInfo.distance))
                {
                    hitInfo = new RaycastHit(c, d);
                    found = true;
                }
            }
            return found;
        }

        // Slab test: the distance at which the ray enters the box, or -1.
        static float Enter(Bounds b, Ray ray)
        {
            Vector3 o = ray.origin, dir = ray.direction, min = b.min, max = b.max;
            float[] os = { o.x, o.y, o.z }, ds = { dir.x, dir.y, dir.z }, mins = { min.x, min.y, min.z }, maxs = { max.x, max.y, max.z };
            double enter = double.NegativeInfinity, exit = double.PositiveInfinity;
            for (int k = 0; k < 3; k++)
            {
                if (Math.Abs(ds[k]) < 1e-9)
                {
                    if (os[k] < mins[k] || os[k] > maxs[k]) return -1;
                    continue;
                }
                double t1 = (mins[k] - os[k]) / ds[k], t2 = (maxs[k] - os[k]) / ds[k];
                enter = Math.Max(enter, Math.Min(t1, t2));
                exit = Math.Min(exit, Math.Max(t1, t2));
            }
            return enter <= exit && enter >= 0 ? (float)enter : -1;
        }

        // One physics step: bodies move, then contacts are found and their messages sent.
        internal static void Step(float dt)
        {
            foreach (Rigidbody rb in Engine.SceneObjects().SelectMany(go => go.components.OfType<Rigidbody>()).ToArray())
                rb.Step(dt);

            Collider[] cols = ActiveColliders();
            Bounds[] boxes = cols.Select(c => c.bounds).ToArray();
            Rigidbody[] bodies = cols.Select(c => c.attachedRigidbody).ToArray();
            bool[] particles = cols.Select(c => c.GetComponent<ParticleSystem>() != null).ToArray();
            var events = new List<Action>();
            var touching = new Dictionary<(int, int), Contact>();
            var particleTouching = new HashSet<(int, int)>();

            for (int i = 0; i < cols.Length; i++)
                for (int j = i + 1; j < cols.Length; j++)
                {
                    Collider a = cols[i], b = cols[j];
                    if (ReferenceEquals(a.gameObject, b.gameObject) || !boxes[i].Intersects(boxes[j])) continue;
                    (int, int) key = a.id < b.id ? (a.id, b.id) : (b.id, a.id);

                    if (particles[i] || particles[j])
                    {
                        particleTouching.Add(key);
                        // Sent once when the overlap begins and only to the particle side; Unity
                        // sends OnParticleCollision on particle hits to both the particle system's
                        // object and the collider's object.
                        if (!particleContacts.Contains(key))
                        {
                            if (particles[i]) events.Add(() => SendTo(a.gameObject, "OnParticleCollision", b.gameObject));
                            if (particles[j]) events.Add(() => SendTo(b.gameObject, "OnParticleCollision", a.gameObject));
                        }
                    }

                    // Unlike Unity, two kinematic bodies, or a kinematic body and a collider with
                    // no body, still get OnCollisionEnter here when neither is a trigger.
                    if (ReferenceEquals(bodies[i], bodies[j])) continue; // no body at all, or the same one
                    if (contacts.TryGetValue(key, out Contact known))
                    {
                        touching[key] = known;
                        // Only trigger contacts get a Stay message; Unity also sends
                        // OnCollisionStay while solid colliders keep touching.
                        if (known.trigger) events.Add(() => Both("OnTriggerStay", a, b, true));
                    }
                    else
                    {
                        var contact = new Contact { a = a, b = b, trigger = a.isTrigger || b.isTrigger };
                        touching[key] = contact;
                        events.Add(contact.trigger ? () => Both("OnTriggerEnter", a, b, true) : () => Both("OnCollisionEnter", a, b, false));
                    }
                }

            var present = new HashSet<Collider>(cols);
            foreach (KeyValuePair<(int, int), Contact> old in contacts)
                if (!touching.ContainsKey(old.Key) && old.Value.trigger && present.Contains(old.Value.a) && present.Contains(old.Value.b))
                {
                    Contact c = old.Value;
                    events.Add(() => Both("OnTriggerExit", c.a, c.b, true));
                }
            contacts = touching;
            particleContacts = particleTouching;
            foreach (Action e in events) e();
        }

        // To each collider's object, and to its body's object when that is another one.
        static void Both(string message, Collider a, Collider b, bool trigger)
        {
            Deliver(message, a, b, trigger);
            Deliver(message, b, a, trigger);
        }

        static void Deliver(string message, Collider self, Collider other, bool trigger)
        {
            Rigidbody body = self.attachedRigidbody;
            SendTo(self.gameObject, message, trigger ? other : (object)new Collision(other));
            if (body != null && !ReferenceEquals(body.gameObject, self.gameObject))
                SendTo(body.gameObject, message, trigger ? other : (object)new Collision(other));
        }

        internal static void SendTo(GameObject go, string message, params object[] args)
        {
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToArray())
                if (mb.awake && !mb.destroyed && mb.gameObject.activeInHierarchy) Engine.Send(mb, message, args);
        }

        internal static void Forget()
        {
            contacts.Clear();
            particleContacts.Clear();
        }
    }
}
