// Stand-in for the Unity engine's Collider, BoxCollider and SphereCollider: shapes in the owner's
// local space that Physics casts rays against and tests for overlaps, from which it sends the
// trigger events (nothing moves or collides).
using System;

namespace UnityEngine
{
    public class Collider : Component
    {
        public Collider() { Physics.Register(this); }

        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }

        /// <summary>The Rigidbody that this collider moves with: on its own object or an ancestor.</summary>
        public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }

        /// <summary>A sphere round the shape in world space, for a quick test before the exact one.</summary>
        internal virtual void Bounds(out Vector3 center, out float radius)
        {
            center = transform.position;
            radius = 0f;
        }

        /// <summary>Whether this shape and the other touch. Two boxes are not tested: none of the
        /// game's triggers is a box.</summary>
        internal virtual bool Touches(Collider other)
        {
            return other is SphereCollider && other.Touches(this);
        }

        /// <summary>Distance along ray to where it enters this shape, within maxDistance; the world point and normal there.</summary>
        internal virtual bool Cast(Ray ray, float maxDistance, out float distance, out Vector3 normal)
        {
            distance = 0f;
            normal = Vector3.zero;
            return false;
        }

        internal virtual bool Overlaps(Vector3 center, float radius) { return false; }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;

        internal override bool Cast(Ray ray, float maxDistance, out float distance, out Vector3 normal)
        {
            distance = 0f;
            normal = Vector3.zero;
            Transform t = transform;
            // The world-to-local map is affine, so the ray's parameter carries over unchanged.
            Vector3 o = t.InverseTransformPoint(ray.origin);
            Vector3 d = t.InverseTransformPoint(ray.origin + ray.direction) - o;
            Vector3 min = center - size * 0.5f, max = center + size * 0.5f;
            float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
            int axis = -1;
            float sign = 0f;
            for (int i = 0; i < 3; i++)
            {
                float oi = i == 0 ? o.x : i == 1 ? o.y : o.z;
                float di = i == 0 ? d.x : i == 1 ? d.y : d.z;
                float lo = i == 0 ? min.x : i == 1 ? min.y : min.z;
                float hi = i == 0 ? max.x : i == 1 ? max.y : max.z;
                if (Math.Abs(di) < 1E-12f)
                {
                    if (oi < lo || oi > hi) return false;
                    continue;
                }
                float t1 = (lo - oi) / di, t2 = (hi - oi) / di;
                float s = -1f;
                if (t1 > t2) { float tmp = t1; t1 = t2; t2 = tmp; s = 1f; }
                if (t1 > tmin) { tmin = t1; axis = i; sign = s; }
                if (t2 < tmax) tmax = t2;
                if (tmin > tmax) return false;
            }
            // A ray starting inside the box does not hit it, as in the engine.
            if (tmin < 0f || axis < 0 || tmin > maxDistance) return false;
            distance = tmin;
            Vector3 ln = axis == 0 ? new Vector3(sign, 0f, 0f) : axis == 1 ? new Vector3(0f, sign, 0f) : new Vector3(0f, 0f, sign);
            normal = (t.rotation * ln).normalized;
            return true;
        }

        internal override void Bounds(out Vector3 c, out float radius)
        {
            Transform t = transform;
            Vector3 s = t.lossyScale;
            c = t.TransformPoint(center);
            radius = new Vector3(size.x * s.x, size.y * s.y, size.z * s.z).magnitude * 0.5f;
        }

        internal override bool Overlaps(Vector3 point, float radius)
        {
            Transform t = transform;
            Vector3 p = t.InverseTransformPoint(point);
            Vector3 min = center - size * 0.5f, max = center + size * 0.5f;
            Vector3 closest = new Vector3(Mathf.Clamp(p.x, min.x, max.x), Mathf.Clamp(p.y, min.y, max.y), Mathf.Clamp(p.z, min.z, max.z));
            return Vector3.Distance(t.TransformPoint(closest), point) <= radius;
        }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;

        private float WorldRadius()
        {
            Vector3 s = transform.lossyScale;
            return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
        }

        internal override bool Cast(Ray ray, float maxDistance, out float distance, out Vector3 normal)
        {
            distance = 0f;
            normal = Vector3.zero;
            Vector3 c = transform.TransformPoint(center);
            float r = WorldRadius();
            Vector3 oc = ray.origin - c;
            float b = Vector3.Dot(oc, ray.direction);
            float q = oc.sqrMagnitude - r * r;
            if (q < 0f) return false; // starts inside
            float disc = b * b - q;
            if (disc < 0f) return false;
            float t = -b - (float)Math.Sqrt(disc);
            if (t < 0f || t > maxDistance) return false;
            distance = t;
            normal = (ray.GetPoint(t) - c).normalized;
            return true;
        }

        internal override void Bounds(out Vector3 c, out float r)
        {
            c = transform.TransformPoint(center);
            r = WorldRadius();
        }

        internal override bool Touches(Collider other)
        {
            return other.Overlaps(transform.TransformPoint(center), WorldRadius());
        }

        internal override bool Overlaps(Vector3 point, float r)
        {
            return Vector3.Distance(transform.TransformPoint(center), point) <= WorldRadius() + r;
        }
    }
}
