// Stand-in for the Unity engine's Physics queries: rays and spheres tested against the enabled box
// and sphere colliders on active objects in the scene, placed by their world transforms; and after
// each fixed step, the trigger events of the colliders that began or ceased to touch.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Physics
    {
        public const int IgnoreRaycastLayer = 1 << 2;
        public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;
        public const int AllLayers = ~0;

        /// <summary>The enabled colliders on active objects of the scene in the layers of the mask.</summary>
        private static List<Collider> Colliders(int layerMask)
        {
            s_All.RemoveAll(Gone);
            return s_All.FindAll(c => c.enabled && c.gameObject.activeInHierarchy && (layerMask & (1 << c.gameObject.layer)) != 0);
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
    
        private static HashSet<(Collider, Collider)> s_Touching = new HashSet<(Collider, Collider)>();
        private static List<Collider> s_All = new List<Collider>();

        /// <summary>Every collider made, so that a query or a fixed step need not walk the whole
        /// scene; those of loaded templates (not in the scene) and destroyed ones are dropped at the
        /// next.</summary>
        internal static void Register(Collider c) { s_All.Add(c); }

        private static bool Gone(Collider c)
        {
            if (c.m_Destroyed) return true;
            Transform t = c.transform;
            while (t.parent != null) t = t.parent;
            return !t.gameObject.m_InScene;
        }

        private struct Shape
        {
            public Collider collider;
            public Rigidbody body;
            public Vector3 center;
            public float radius;
        }

        /// <summary>As the engine does after a fixed step: OnTriggerEnter to both objects of each pair
        /// of colliders that has come to touch, OnTriggerExit to both of each pair that no longer does,
        /// where one of the two is a trigger and one moves with a Rigidbody (not the same one). A pair
        /// of which one was switched off or destroyed is dropped without an exit, as in the engine.</summary>
        internal static void SendTriggerEvents()
        {
            var shapes = new List<Shape>();
            foreach (Collider c in Colliders(AllLayers))
            {
                Shape s = new Shape { collider = c, body = c.attachedRigidbody };
                c.Bounds(out s.center, out s.radius);
                shapes.Add(s);
            }
            var touching = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < shapes.Count; i++)
            {
                Shape a = shapes[i];
                if (!a.collider.isTrigger) continue;
                for (int j = 0; j < shapes.Count; j++)
                {
                    Shape b = shapes[j];
                    if (j == i || (b.collider.isTrigger && j < i)) continue; // each pair once
                    if ((a.body == null && b.body == null) || a.body == b.body) continue;
                    if (Vector3.Distance(a.center, b.center) > a.radius + b.radius) continue;
                    if (a.collider.Touches(b.collider))
                        touching.Add(a.collider.GetInstanceID() < b.collider.GetInstanceID() ? (a.collider, b.collider) : (b.collider, a.collider));
                }
            }
            var live = new HashSet<Collider>(shapes.ConvertAll(s => s.collider));
            var exits = new List<(Collider, Collider)>();
            foreach (var pair in s_Touching)
                if (!touching.Contains(pair) && live.Contains(pair.Item1) && live.Contains(pair.Item2)) exits.Add(pair);
            var enters = new List<(Collider, Collider)>();
            foreach (var pair in touching)
                if (!s_Touching.Contains(pair)) enters.Add(pair);
            s_Touching = touching;
            foreach (var pair in exits) Send("OnTriggerExit", pair);
            foreach (var pair in enters) Send("OnTriggerEnter", pair);
        }

        private static void Send(string message, (Collider, Collider) pair)
        {
            if (pair.Item1 == null || pair.Item2 == null) return; // destroyed by an earlier event
            pair.Item1.gameObject.SendMessage(message, pair.Item2, SendMessageOptions.DontRequireReceiver);
            if (pair.Item1 == null || pair.Item2 == null) return;
            pair.Item2.gameObject.SendMessage(message, pair.Item1, SendMessageOptions.DontRequireReceiver);
        }

        internal static void ResetAll()
        {
            s_Touching.Clear();
            s_All.RemoveAll(Gone);
        }
    }
}
