// Stand-in for Unity's physics (UnityEngine.PhysicsModule) and camera: rigidbodies moved each fixed
// step under gravity, box and sphere colliders with bounces and contact messages, and raycasts.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public float maxAngularVelocity = 7f;
        public float mass = 1f;
        public float drag;
        public bool useGravity = true;
        public bool isKinematic;
        [NonSerialized] internal Vector3 pendingVelocity;

        public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
        public void AddForce(float x, float y, float z) { AddForce(new Vector3(x, y, z)); }
        public void AddForce(Vector3 force, ForceMode mode) { pendingVelocity += Change(force, mode); }
        /// <summary>
        /// Adds straight into angularVelocity, using the same mass-based scaling as AddForce. Unity
        /// scales torque by the body's inertia tensor and applies it at the next physics step.
        /// </summary>
        public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force) { angularVelocity += Change(torque, mode); }

        Vector3 Change(Vector3 f, ForceMode mode)
        {
            switch (mode)
            {
                case ForceMode.Force: return f * (Time.fixedDeltaTime / mass);
                case ForceMode.Acceleration: return f * Time.fixedDeltaTime;
                case ForceMode.Impulse: return f / mass;
                default: return f;
            }
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        /// <summary>The physic material's bounciness: 0 stops, 1 bounces back at full speed.</summary>
        public float bounciness;
        public Rigidbody attachedRigidbody { get { return go.GetComponentInParent<Rigidbody>(); } }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;
    }

    public class SphereCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public float radius = 0.5f;
    }

    public class Collision
    {
        public Collider collider { get; internal set; }
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public Rigidbody rigidbody { get { return collider.attachedRigidbody; } }
        public Vector3 relativeVelocity { get; internal set; }
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        static List<Collider> Live()
        {
            return Engine.FindAll(typeof(Collider)).Cast<Collider>().Where(c => c.enabled).ToList();
        }

        /// <summary>One fixed step: moves the bodies in substeps small enough not to pass through thin boxes, then sends the contact messages.</summary>
        internal static void Step(float dt)
        {
            List<Collider> live = Live();
            var now = new HashSet<(Collider, Collider)>();
            // A body moves under gravity with or without an enabled collider, as a falling piece does.
            var bodies = Engine.FindAll(typeof(Rigidbody)).Cast<Rigidbody>().Where(r => !r.isKinematic).ToList();
            foreach (Rigidbody rb in bodies)
            {
                rb.velocity += rb.pendingVelocity;
                rb.pendingVelocity = Vector3.zero;
                if (rb.useGravity) rb.velocity += gravity * dt;
                if (rb.drag > 0f) rb.velocity *= Mathf.Clamp01(1f - rb.drag * dt);
                if (rb.angularVelocity.magnitude > rb.maxAngularVelocity) rb.angularVelocity = rb.angularVelocity.normalized * rb.maxAngularVelocity;
                List<Collider> own = live.Where(c => c.attachedRigidbody == rb).ToList();
                float reach = own.Select(Radius).DefaultIfEmpty(0.5f).Min();
                int steps = Mathf.Clamp(Mathf.CeilToInt(rb.velocity.magnitude * dt / Mathf.Max(reach * 0.5f, 0.001f)), 1, 60);
                for (int s = 0; s < steps; s++)
                {
                    rb.transform.position += rb.velocity * (dt / steps);
                    foreach (Collider a in own)
                        foreach (Collider b in live)
                        {
                            if (b.attachedRigidbody == rb || !Overlap(a, b, out Vector3 normal, out float depth)) continue;
                            now.Add(Key(a, b));
                            if (a.isTrigger || b.isTrigger) continue;
                            rb.transform.position += normal * depth;
                            float vn = Vector3.Dot(rb.velocity, normal);
                            if (vn < 0f) rb.velocity -= normal * (vn * (1f + (a.bounciness + b.bounciness) / 2f));
                        }
                }
                if (rb.angularVelocity.sqrMagnitude > 0f)
                {
                    Vector3 w = rb.angularVelocity * dt;
                    rb.transform.rotation = Quaternion.AngleAxis(w.magnitude * Mathf.Rad2Deg, w) * rb.transform.rotation;
                }
            }
            // Triggers also meet kinematic bodies and other triggers that do not move by themselves.
            foreach (Collider a in live.Where(c => c.attachedRigidbody != null && c.attachedRigidbody.isKinematic))
                foreach (Collider b in live)
                    if (b.attachedRigidbody != a.attachedRigidbody && (a.isTrigger || b.isTrigger) && Overlap(a, b, out _, out _)) now.Add(Key(a, b));

            // Only the Enter messages for new pairs and the Exit messages for ended pairs are
            // sent. Unity also sends OnCollisionStay and OnTriggerStay on every step a pair stays
            // in contact, and this stub never does.
            foreach (var pair in now.Where(p => !touching.Contains(p)).ToList()) Contact(pair, true);
            foreach (var pair in touching.Where(p => !now.Contains(p)).ToList()) Contact(pair, false);
            touching = now;
        }

        static (Collider, Collider) Key(Collider a, Collider b)
        {
            return a.GetInstanceID() < b.GetInstanceID() ? (a, b) : (b, a);
        }

        static void Contact((Collider, Collider) pair, bool enter)
        {
            Collider a = pair.Item1, b = pair.Item2;
            if (a.destroyed || b.destroyed) return;
            bool trigger = a.isTrigger || b.isTrigger;
            Tell(a, b, trigger, enter);
            Tell(b, a, trigger, enter);
        }

        static void Tell(Collider self, Collider other, bool trigger, bool enter)
        {
            GameObject target = self.attachedRigidbody != null ? self.attachedRigidbody.gameObject : self.gameObject;
            object arg = other;
            if (!trigger)
            {
                Rigidbody rb = other.attachedRigidbody, mine = self.attachedRigidbody;
                arg = new Collision
                {
                    collider = other,
                    gameObject = rb != null ? rb.gameObject : other.gameObject,
                    relativeVelocity = (rb != null ? rb.velocity : Vector3.zero) - (mine != null ? mine.velocity : Vector3.zero)
                };
            }
            string message = trigger ? (enter ? "OnTriggerEnter" : "OnTriggerExit") : (enter ? "OnCollisionEnter" : "OnCollisionExit");
            foreach (MonoBehaviour mb in target.components.OfType<MonoBehaviour>().ToList())
                if (mb.enabled && mb.onState) Engine.Send(mb, message, arg);
        }

        static float Radius(Collider c)
        {
            Vector3 s = c.transform.lossyScale;
            float scale = Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z)));
            if (c is SphereCollider sc) return sc.radius * scale;
            Vector3 half = Vector3.Scale(((BoxCollider)c).size, s) * 0.5f;
            return Mathf.Min(Mathf.Abs(half.x), Mathf.Min(Mathf.Abs(half.y), Mathf.Abs(half.z)));
        }

        static Vector3 Center(Collider c)
        {
            return c.transform.TransformPoint(c is SphereCollider s ? s.center : ((BoxCollider)c).center);
        }

        /// <summary>Whether two colliders meet; normal points from b to a, depth is how far a must move out.</summary>
        static bool Overlap(Collider a, Collider b, out Vector3 normal, out float depth)
        {
            normal = Vector3.up;
            depth = 0f;
            if (a is SphereCollider && b is SphereCollider)
            {
                Vector3 d = Center(a) - Center(b);
                float r = Radius(a) + Radius(b), m = d.magnitude;
                if (m >= r) return false;
                normal = m > 1e-6f ? d / m : Vector3.up;
                depth = r - m;
                return true;
            }
            if (a is SphereCollider)
                return SphereBox(Center(a), Radius(a), (BoxCollider)b, out normal, out depth);
            if (b is SphereCollider)
            {
                bool hit = SphereBox(Center(b), Radius(b), (BoxCollider)a, out normal, out depth);
                normal = -normal;
                return hit;
            }
            // Box against box: their bounding boxes, pushed out along the shallowest axis.
            Bounds(a, out Vector3 amin, out Vector3 amax);
            Bounds(b, out Vector3 bmin, out Vector3 bmax);
            float dx = Mathf.Min(amax.x - bmin.x, bmax.x - amin.x), dy = Mathf.Min(amax.y - bmin.y, bmax.y - amin.y), dz = Mathf.Min(amax.z - bmin.z, bmax.z - amin.z);
            if (dx <= 0 || dy <= 0 || dz <= 0) return false;
            Vector3 ac = (amin + amax) * 0.5f, bc = (bmin + bmax) * 0.5f;
            if (dx <= dy && dx <= dz) { depth = dx; normal = new Vector3(Mathf.Sign(ac.x - bc.x), 0, 0); }
            else if (dy <= dz) { depth = dy; normal = new Vector3(0, Mathf.Sign(ac.y - bc.y), 0); }
            else { depth = dz; normal = new Vector3(0, 0, Mathf.Sign(ac.z - bc.z)); }
            return true;
        }

        static Vector3 Half(BoxCollider box) { return Vector3.Scale(box.size, box.transform.lossyScale) * 0.5f; }

        static void Bounds(Collider c, out Vector3 min, out Vector3 max)
        {
            Vector3 center = Center(c);
            Vector3 h = c is BoxCollider box ? Half(box) : Vector3.one * Radius(c);
            Quaternion r = c.transform.rotation;
            Vector3 ext = Vector3.zero;
            foreach (Vector3 axis in new[] { Vector3.right, Vector3.up, Vector3.forward })
            {
                Vector3 w = r * Vector3.Scale(axis, h);
                ext += new Vector3(Mathf.Abs(w.x), Mathf.Abs(w.y), Mathf.Abs(w.z));
            }
            min = center - ext;
            max = center + ext;
        }

        static bool SphereBox(Vector3 p, float radius, BoxCollider box, out Vector3 normal, out float depth)
        {
            Quaternion r = box.transform.rotation;
            Vector3 h = Half(box);
            h = new Vector3(Mathf.Abs(h.x), Mathf.Abs(h.y), Mathf.Abs(h.z));
            Vector3 local = Quaternion.Inverse(r) * (p - Center(box));
            Vector3 closest = new Vector3(Mathf.Clamp(local.x, -h.x, h.x), Mathf.Clamp(local.y, -h.y, h.y), Mathf.Clamp(local.z, -h.z, h.z));
            Vector3 d = local - closest;
            float m = d.magnitude;
            normal = Vector3.up;
            depth = 0f;
            if (m >= radius) return false;
            if (m > 1e-6f)
            {
                normal = r * (d / m);
                depth = radius - m;
                return true;
            }
            // The centre is inside: out through the nearest face.
            float[] gaps = { h.x - Mathf.Abs(local.x), h.y - Mathf.Abs(local.y), h.z - Mathf.Abs(local.z) };
            int i = gaps[0] <= gaps[1] && gaps[0] <= gaps[2] ? 0 : gaps[1] <= gaps[2] ? 1 : 2;
            Vector3 n = i == 0 ? new Vector3(Mathf.Sign(local.x), 0, 0) : i == 1 ? new Vector3(0, Mathf.Sign(local.y), 0) : new Vector3(0, 0, Mathf.Sign(local.z));
            normal = r * n;
            depth = gaps[i] + radius;
            return true;
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = -5)
        {
            hitInfo = default;
            float best = maxDistance;
            bool found = false;
            foreach (Collider c in Live())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                if (!Hit(ray, c, out float t, out Vector3 n) || t > best) continue;
                best = t;
                found = true;
                hitInfo = new RaycastHit { point = ray.GetPoint(t), normal = n, distance = t, collider = c };
            }
            return found;
        }

        public static bool Raycast(Ray ray, float maxDistance = Mathf.Infinity, int layerMask = -5)
        {
            return Raycast(ray, out _, maxDistance, layerMask);
        }

        static bool Hit(Ray ray, Collider c, out float t, out Vector3 normal)
        {
            t = 0f;
            normal = Vector3.up;
            if (c is SphereCollider)
            {
                Vector3 oc = ray.origin - Center(c);
                float r = Radius(c), b = Vector3.Dot(oc, ray.direction), q = oc.sqrMagnitude - r * r, disc = b * b - q;
                if (disc < 0f) return false;
                t = -b - Mathf.Sqrt(disc);
                // A ray that starts inside the sphere reports the point where it leaves. Unity's
                // raycasts do not detect colliders that contain the ray's origin.
                if (t < 0f) t = -b + Mathf.Sqrt(disc);
                normal = (ray.GetPoint(t) - Center(c)).normalized;
                return t >= 0f;
            }
            // A box: the slabs of its own axes.
            BoxCollider box = (BoxCollider)c;
            Quaternion inv = Quaternion.Inverse(c.transform.rotation);
            Vector3 o = inv * (ray.origin - Center(c)), d = inv * ray.direction, h = Half(box);
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            int axis = 0;
            for (int i = 0; i < 3; i++)
            {
                float oi = i == 0 ? o.x : i == 1 ? o.y : o.z, di = i == 0 ? d.x : i == 1 ? d.y : d.z, hi = Mathf.Abs(i == 0 ? h.x : i == 1 ? h.y : h.z);
                if (Mathf.Abs(di) < 1e-8f)
                {
                    if (oi < -hi || oi > hi) return false;
                    continue;
                }
                float t1 = (-hi - oi) / di, t2 = (hi - oi) / di;
                if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
                if (t1 > near) { near = t1; axis = i; }
                far = Mathf.Min(far, t2);
                if (near > far) return false;
            }
            // As with spheres, a negative near with a positive far means the origin is inside the
            // box, and the exit distance is used. Unity would report no hit for that collider.
            t = near >= 0f ? near : far;
            if (t < 0f) return false;
            Vector3 local = o + d * t;
            normal = c.transform.rotation * (axis == 0 ? new Vector3(Mathf.Sign(local.x), 0, 0) : axis == 1 ? new Vector3(0, Mathf.Sign(local.y), 0) : new Vector3(0, 0, Mathf.Sign(local.z)));
            return true;
        }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public RenderTexture targetTexture;

        /// <summary>The enabled camera of an active object tagged MainCamera.</summary>
        public static Camera main
        {
            get { return Engine.FindAll(typeof(Camera)).Cast<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera")); }
        }

        public float aspect { get { return (float)Screen.width / Screen.height; } }

        public Ray ScreenPointToRay(Vector3 pos)
        {
            float tan = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            float x = (2f * pos.x / Screen.width - 1f) * tan * aspect, y = (2f * pos.y / Screen.height - 1f) * tan;
            return new Ray(transform.position, transform.rotation * new Vector3(x, y, 1f));
        }

        public Vector3 WorldToScreenPoint(Vector3 world)
        {
            Vector3 l = Quaternion.Inverse(transform.rotation) * (world - transform.position);
            float tan = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            // A point on or behind the camera plane gets x and y of 0 here, keeping only the
            // negative depth. Unity still projects such points, with mirrored screen coordinates.
            if (l.z <= 0f) return new Vector3(0, 0, l.z);
            return new Vector3((l.x / (l.z * tan * aspect) + 1f) * 0.5f * Screen.width, (l.y / (l.z * tan) + 1f) * 0.5f * Screen.height, l.z);
        }

        /// <summary>The image effects: each enabled script on an enabled camera gets OnRenderImage.</summary>
        internal static void RenderAll()
        {
            foreach (Camera cam in Engine.FindAll(typeof(Camera)).Cast<Camera>().Where(c => c.enabled).ToList())
            {
                foreach (MonoBehaviour mb in cam.go.components.OfType<MonoBehaviour>().ToList())
                {
                    if (!mb.enabled || !mb.onState || Engine.FindMessage(mb.GetType(), "OnRenderImage") == null) continue;
                    var source = RenderTexture.GetTemporary(Screen.width, Screen.height, 24);
                    Engine.Send(mb, "OnRenderImage", source, cam.targetTexture);
                    RenderTexture.ReleaseTemporary(source);
                }
            }
        }
    }
}
