// Stands in for Unity's Physics, Collider, BoxCollider and Rigidbody.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool isTrigger;

        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody rb = t.GetComponent<Rigidbody>();
                    if (rb != null) return rb;
                }
                return null;
            }
        }

        // Ray against the shape in the collider's local space; the affine map keeps the ray
        // parameter, so t is the world distance along the normalized world ray.
        private protected virtual bool HitLocal(Vector3 o, Vector3 d, out float t) { t = 0; return false; }

        // A ray starting inside the collider does not hit it, as in Unity.
        internal bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            Vector3 o = transform.InverseTransformPoint(ray.origin);
            Vector3 d = transform.InverseTransformPoint(ray.origin + ray.direction) - o;
            if (!HitLocal(o, d, out float t) || t > maxDistance) return false;
            hitInfo.point = ray.GetPoint(t);
            hitInfo.distance = t;
            hitInfo.collider = this;
            return true;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero, size = Vector3.one;

        private protected override bool HitLocal(Vector3 o, Vector3 d, out float t)
        {
            float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
            t = 0;
            for (int i = 0; i < 3; i++)
            {
                float lo = center[i] - size[i] / 2, hi = center[i] + size[i] / 2;
                if (System.Math.Abs(d[i]) < 1e-12f)
                {
                    if (o[i] < lo || o[i] > hi) return false;
                    continue;
                }
                float a = (lo - o[i]) / d[i], b = (hi - o[i]) / d[i];
                if (a > b) (a, b) = (b, a);
                tmin = Mathf.Max(tmin, a);
                tmax = Mathf.Min(tmax, b);
            }
            if (tmax < tmin || tmin < 0) return false;
            t = tmin;
            return true;
        }
    }

    // Simulate moves non-kinematic bodies by their velocity (and gravity) and sends
    // OnTriggerEnter when a body's path enters a collider and one of the two is a trigger.
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;
        public bool useGravity = true;
    }

    public static class Physics
    {
        /// <summary>
        /// Gravity is a fixed constant here, while Unity's Physics.gravity can be set at run time.
        /// </summary>
        static readonly Vector3 gravity = new Vector3(0, -9.81f, 0);

        static List<RaycastHit> HitsAlong(Ray ray, float maxDistance)
        {
            var hits = new List<RaycastHit>();
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
                if (c.Raycast(ray, out RaycastHit h, maxDistance)) hits.Add(h);
            hits.Sort((a, b) => a.distance.CompareTo(b.distance));
            return hits;
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity)
        {
            List<RaycastHit> hits = HitsAlong(ray, maxDistance);
            hitInfo = hits.Count > 0 ? hits[0] : default;
            return hits.Count > 0;
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity)
            => Raycast(new Ray(origin, direction), out hitInfo, maxDistance);

        internal static void Simulate(float step)
        {
            foreach (Rigidbody rb in Object.FindObjectsOfType<Rigidbody>())
            {
                if (rb == null || rb.isKinematic) continue;
                if (rb.useGravity) rb.velocity += gravity * step;
                Vector3 from = rb.transform.position, move = rb.velocity * step;
                rb.transform.position = from + move;
                Collider own = rb.gameObject.GetComponentInChildren<Collider>();
                if (own == null || move.sqrMagnitude == 0) continue;
                // Solid colliders never stop or deflect a body here, unlike Unity. A path that
                // crosses a collider only sends OnTriggerEnter to both sides, and only when one of
                // the two is a trigger. A body with no collider of its own sends nothing.
                foreach (RaycastHit h in HitsAlong(new Ray(from, move), move.magnitude))
                {
                    Collider other = h.collider;
                    if (other.attachedRigidbody == rb || !(other.isTrigger || own.isTrigger)) continue;
                    rb.gameObject.SendMessage("OnTriggerEnter", other, SendMessageOptions.DontRequireReceiver);
                    if (other != null) other.gameObject.SendMessage("OnTriggerEnter", own, SendMessageOptions.DontRequireReceiver);
                }
            }
        }
    }
}
