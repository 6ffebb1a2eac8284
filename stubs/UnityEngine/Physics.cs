// Stand-in for the Unity engine (UnityEngine): box colliders as axis-aligned boxes, raycasts,
// rigidbodies that move by their velocity and are pushed out of solid boxes, and collision and
// trigger messages on new overlaps.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public float mass { get; set; } = 1;
        public bool useGravity { get; set; } = true;
        public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
        public void AddForce(Vector3 force, ForceMode mode)
        {
            float dt = Engine.FrameTime;
            switch (mode)
            {
                case ForceMode.Force: velocity += force * dt / mass; break;
                case ForceMode.Acceleration: velocity += force * dt; break;
                case ForceMode.Impulse: velocity += force / mass; break;
                default: velocity += force; break;
            }
        }
        public void MovePosition(Vector3 position) { transform.position = position; }
    }

    public class PhysicMaterial
    {
        public float bounciness { get; set; }
    }

    public class Collider : Behaviour
    {
        public bool isTrigger { get; set; }
        public PhysicMaterial material { get; set; } = new PhysicMaterial();
        internal virtual Vector3 Size { get { return transform.lossyScale; } }
        internal Vector3 Min { get { return transform.position - Abs(Size) / 2; } }
        internal Vector3 Max { get { return transform.position + Abs(Size) / 2; } }
        static Vector3 Abs(Vector3 v) { return new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z)); }
        internal bool Live { get { return enabled && !destroyed && gameObject.activeInHierarchy && !gameObject.asset; } }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size { get; set; } = Vector3.one;
        internal override Vector3 Size { get { return Vector3.Scale(transform.lossyScale, size); } }
    }

    public struct ContactPoint
    {
        public Vector3 point { get; internal set; }
    }

    public class Collision
    {
        public Collider collider { get; internal set; }
        public ContactPoint[] contacts { get; internal set; }
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; internal set; }
        public float distance { get; internal set; }
        public Transform transform { get { return collider.transform; } }
    }

    public static class Physics
    {
        public static Vector3 gravity { get; set; } = new Vector3(0, -9.81f, 0);
        internal static HashSet<Tuple<Collider, Collider>> overlaps = new HashSet<Tuple<Collider, Collider>>();

        static List<Collider> Colliders()
        {
            return Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<Collider>().Where(c => c.Live).ToList();
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            RaycastHit[] hits = RaycastAll(origin, direction, maxDistance);
            hitInfo = hits.Length > 0 ? hits[0] : default(RaycastHit);
            return hits.Length > 0;
        }

        public static RaycastHit[] RaycastAll(Ray ray) { return RaycastAll(ray.origin, ray.direction, float.PositiveInfinity); }

        // Boxes along the ray, nearest first; a box the ray starts inside is skipped.
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance)
        {
            List<RaycastHit> hits = new List<RaycastHit>();
            Vector3 d = direction.normalized;
            if (d == Vector3.zero) return hits.ToArray();
            foreach (Collider c in Colliders())
            {
                Vector3 min = c.Min, max = c.Max;
                float near = 0, far = maxDistance;
                bool miss = false;
                for (int axis = 0; axis < 3 && !miss; axis++)
                {
                    float o = Get(origin, axis), v = Get(d, axis), lo = Get(min, axis), hi = Get(max, axis);
                    if (Math.Abs(v) < 1e-8f) { miss = o < lo || o > hi; continue; }
                    float t1 = (lo - o) / v, t2 = (hi - o) / v;
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                    miss = near > far;
                }
                bool inside = origin.x > min.x && origin.x < max.x && origin.y > min.y && origin.y < max.y && origin.z > min.z && origin.z < max.z;
                if (!miss && !inside) hits.Add(new RaycastHit { collider = c, point = origin + d * near, distance = near });
            }
            return hits.OrderBy(h => h.distance).ToArray();
        }

        static float Get(Vector3 v, int axis) { return axis == 0 ? v.x : axis == 1 ? v.y : v.z; }

        static bool Overlap(Collider a, Collider b)
        {
            Vector3 amin = a.Min, amax = a.Max, bmin = b.Min, bmax = b.Max;
            return amin.x < bmax.x && bmin.x < amax.x && amin.y < bmax.y && bmin.y < amax.y && amin.z < bmax.z && bmin.z < amax.z;
        }

        static Vector3 Nearest(Collider box, Vector3 p)
        {
            Vector3 min = box.Min, max = box.Max;
            return new Vector3(Mathf.Clamp(p.x, min.x, max.x), Mathf.Clamp(p.y, min.y, max.y), Mathf.Clamp(p.z, min.z, max.z));
        }

        /// <summary>Moves the bodies, then sends enter and exit messages for overlaps that began or ended.</summary>
        internal static void Step()
        {
            float dt = Time.deltaTime;
            foreach (Rigidbody body in Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<Rigidbody>().ToList())
            {
                if (body.useGravity) body.velocity += gravity * dt;
                body.transform.position += body.velocity * dt;
            }
            List<Collider> all = Colliders();
            HashSet<Tuple<Collider, Collider>> now = new HashSet<Tuple<Collider, Collider>>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider a = all[i], b = all[j];
                    if (a.gameObject == b.gameObject) continue;
                    if (a.GetComponent<Rigidbody>() == null && b.GetComponent<Rigidbody>() == null) continue;
                    if (Overlap(a, b)) now.Add(Tuple.Create(a, b));
                }
            foreach (Tuple<Collider, Collider> pair in now.Where(p => !overlaps.Contains(p)).ToList())
            {
                Collider a = pair.Item1, b = pair.Item2;
                if (!a.Live || !b.Live) continue;
                if (a.isTrigger || b.isTrigger)
                {
                    Tell(a.gameObject, "OnTriggerEnter", b);
                    Tell(b.gameObject, "OnTriggerEnter", a);
                }
                else
                {
                    Tell(a.gameObject, "OnCollisionEnter", new Collision { collider = b, contacts = new[] { new ContactPoint { point = Nearest(b, a.transform.position) } } });
                    Tell(b.gameObject, "OnCollisionEnter", new Collision { collider = a, contacts = new[] { new ContactPoint { point = Nearest(a, b.transform.position) } } });
                }
            }
            foreach (Tuple<Collider, Collider> pair in overlaps.Where(p => !now.Contains(p)).ToList())
                if ((pair.Item1.isTrigger || pair.Item2.isTrigger) && pair.Item1.Live && pair.Item2.Live)
                {
                    Tell(pair.Item1.gameObject, "OnTriggerExit", pair.Item2);
                    Tell(pair.Item2.gameObject, "OnTriggerExit", pair.Item1);
                }
            overlaps = now;
            foreach (Tuple<Collider, Collider> pair in now)
            {
                Collider body = pair.Item1.GetComponent<Rigidbody>() != null ? pair.Item1 : pair.Item2;
                Collider box = body == pair.Item1 ? pair.Item2 : pair.Item1;
                if (!body.isTrigger && !box.isTrigger && box.GetComponent<Rigidbody>() == null && body.Live && box.Live) Separate(body, box);
            }
        }

        // Moves a solid body out of a solid box along the axis of least overlap; its velocity on that
        // axis, where it points into the box, is reversed times its collider's bounciness.
        static void Separate(Collider body, Collider box)
        {
            if (!Overlap(body, box)) return;
            float[] shift = new float[3];
            int axis = 0;
            for (int i = 0; i < 3; i++)
            {
                float up = Get(box.Max, i) - Get(body.Min, i), down = Get(box.Min, i) - Get(body.Max, i);
                shift[i] = up < -down ? up : down;
                if (Math.Abs(shift[i]) < Math.Abs(shift[axis])) axis = i;
            }
            float[] move = new float[3], velocity = new float[3];
            move[axis] = shift[axis];
            body.transform.position += new Vector3(move[0], move[1], move[2]);
            Rigidbody rigidbody = body.GetComponent<Rigidbody>();
            for (int i = 0; i < 3; i++) velocity[i] = Get(rigidbody.velocity, i);
            if (velocity[axis] * shift[axis] < 0) velocity[axis] *= -body.material.bounciness;
            rigidbody.velocity = new Vector3(velocity[0], velocity[1], velocity[2]);
        }

        static void Tell(GameObject go, string message, object arg)
        {
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList())
                if (b.awoken && !b.destroyed) Engine.Send(b, message, arg);
        }
    }
}
