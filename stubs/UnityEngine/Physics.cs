// Stand-in for Unity's physics and camera: rigidbodies under gravity, sphere and box colliders, raycasts,
// OnCollisionEnter when two solid colliders start to touch, and an orthographic Camera mapping world to screen.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public float mass = 1f;

        // A force acts for one physics step of 0.02 s.
        public void AddForce(Vector3 force) { velocity += force * (0.02f / mass); }
        public void AddForce(float x, float y, float z) { AddForce(new Vector3(x, y, z)); }
        /// <summary>
        /// This divides by mass only, and Step never turns the body by angularVelocity. Unity uses
        /// the inertia tensor and rotates the body.
        /// </summary>
        public void AddTorque(Vector3 torque) { angularVelocity += torque * (0.02f / mass); }
    }

    public class Collider : Component
    {
        public bool isTrigger;
        internal Vector3 Center { get { return transform.position; } }
        internal virtual float Distance(Ray ray) { return float.PositiveInfinity; }
        internal virtual Vector3 Closest(Vector3 p) { return Center; }
        internal virtual float Radius { get { return 0; } }
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
        internal override float Radius
        {
            get { Vector3 s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z))); }
        }
        internal override float Distance(Ray ray)
        {
            Vector3 oc = ray.origin - Center;
            float b = Vector3.Dot(oc, ray.direction), c = Vector3.Dot(oc, oc) - Radius * Radius, h = b * b - c;
            if (h < 0) return float.PositiveInfinity;
            float t = -b - (float)Math.Sqrt(h);
            return t >= 0 ? t : (c <= 0 ? 0 : float.PositiveInfinity);
        }
        internal override Vector3 Closest(Vector3 p)
        {
            Vector3 d = p - Center;
            return d.magnitude <= Radius ? p : Center + d.normalized * Radius;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        private Vector3 Half { get { Vector3 s = Vector3.Scale(size, transform.lossyScale); return new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)) / 2; } }
        internal override float Distance(Ray ray)
        {
            Vector3 min = Center - Half, max = Center + Half;
            float near = 0, far = float.PositiveInfinity;
            float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
            float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-8f) { if (o[i] < lo[i] || o[i] > hi[i]) return float.PositiveInfinity; continue; }
                float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            return near <= far ? near : float.PositiveInfinity;
        }
        internal override Vector3 Closest(Vector3 p)
        {
            Vector3 min = Center - Half, max = Center + Half;
            return new Vector3(Mathf.Clamp(p.x, min.x, max.x), Mathf.Clamp(p.y, min.y, max.y), Mathf.Clamp(p.z, min.z, max.z));
        }
    }

    /// <summary>
    /// The capsule keeps the base members, so rays never hit it and contact tests treat it as a
    /// point at its position. Unity gives it a real shape.
    /// </summary>
    public class CapsuleCollider : Collider { }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        private static readonly HashSet<Tuple<Collider, Collider>> contacts = new HashSet<Tuple<Collider, Collider>>();

        /// <summary>
        /// A ray that starts inside a sphere or box reports a hit at distance 0. Unity's Raycast
        /// does not detect colliders that contain the ray's origin.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit { distance = float.PositiveInfinity };
            foreach (Collider c in Engine.Find<Collider>(false))
            {
                float t = c.Distance(ray);
                if (t <= maxDistance && t < hitInfo.distance)
                    hitInfo = new RaycastHit { collider = c, distance = t };
            }
            return !(hitInfo.collider is null);
        }

        /// <summary>
        /// Gravity acts on every rigidbody, and touching bodies pass through each other with only
        /// OnCollisionEnter sent. Unity can switch gravity off per body and pushes colliding bodies
        /// apart.
        /// </summary>
        internal static void Step(float dt)
        {
            foreach (Rigidbody rb in Engine.Find<Rigidbody>(false))
            {
                rb.velocity += gravity * dt;
                rb.transform.position += rb.velocity * dt;
            }
            var colliders = Engine.Find<Collider>(false).Where(c => !c.isTrigger).ToList();
            foreach (Collider a in colliders.Where(c => c.gameObject.GetComponents<MonoBehaviour>().Any(mb => Engine.Handles(mb, "OnCollisionEnter"))))
                foreach (Collider b in colliders)
                {
                    if (b.gameObject == a.gameObject || (a.rigidbody == null && b.rigidbody == null)) continue;
                    var key = Tuple.Create(a, b);
                    bool touching = Touching(a, b);
                    if (!touching) { contacts.Remove(key); continue; }
                    if (!contacts.Add(key)) continue;
                    b.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = a.gameObject });
                    a.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = b.gameObject });
                }
        }

        private static bool Touching(Collider a, Collider b)
        {
            if (a is BoxCollider && b is BoxCollider) { Vector3 p = b.Closest(a.Center); return a.Closest(p) == p; }
            if (a is BoxCollider) { var t = a; a = b; b = t; }
            return (b.Closest(a.Center) - a.Center).magnitude <= a.Radius;
        }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        public static Camera main { get { return Engine.Find<Camera>(false).FirstOrDefault(c => c.tag == "MainCamera"); } }

        private float HalfWidth { get { return orthographicSize * Screen.width / Screen.height; } }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3((p.x - c.x) / HalfWidth * Screen.width / 2 + Screen.width / 2f,
                               (p.y - c.y) / orthographicSize * Screen.height / 2 + Screen.height / 2f, p.z - c.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 s)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (s.x - Screen.width / 2f) / (Screen.width / 2f) * HalfWidth,
                               c.y + (s.y - Screen.height / 2f) / (Screen.height / 2f) * orthographicSize, c.z + s.z);
        }
    }
}
