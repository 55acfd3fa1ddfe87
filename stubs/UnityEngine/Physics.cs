// Stand-in for the Unity engine's Physics queries: rays and spheres tested against the enabled box
// and sphere colliders on active objects in the scene, placed by their world transforms.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Physics
    {
        public const int IgnoreRaycastLayer = 1 << 2;
        public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;
        public const int AllLayers = ~0;

        private static IEnumerable<Collider> Colliders(int layerMask)
        {
            foreach (GameObject go in Player.AllObjects(false))
            {
                if (!go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0) continue;
                foreach (Collider c in go.GetComponents<Collider>())
                    if (c.enabled) yield return c;
            }
        }

        /// <summary>Every collider the ray enters within maxDistance, in no set order.</summary>
        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            var hits = new List<RaycastHit>();
            foreach (Collider c in Colliders(layerMask))
            {
                float d;
                Vector3 n;
                if (c.Cast(ray, maxDistance, out d, out n))
                    hits.Add(new RaycastHit { m_Collider = c, m_Distance = d, m_Point = ray.GetPoint(d), m_Normal = n });
            }
            return hits.ToArray();
        }

        /// <summary>The nearest collider the ray enters within maxDistance.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            hitInfo = default(RaycastHit);
            bool found = false;
            foreach (RaycastHit h in RaycastAll(ray, maxDistance, layerMask))
            {
                if (!found || h.distance < hitInfo.distance) hitInfo = h;
                found = true;
            }
            return found;
        }

        /// <summary>Every collider that touches or lies inside the sphere.</summary>
        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = AllLayers)
        {
            var found = new List<Collider>();
            foreach (Collider c in Colliders(layerMask))
                if (c.Overlaps(position, radius)) found.Add(c);
            return found.ToArray();
        }
    }
}
