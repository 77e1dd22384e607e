// Stand-in for the Unity engine (headless): the 3D click boxes (sphere colliders) and the one ray query against them.
using System.Collections.Generic;

namespace UnityEngine {
    /// <summary>
    /// Sphere colliders are the only colliders a ray can hit; box colliders and rigidbodies just
    /// keep their settings.
    /// </summary>
    public class Collider : Component {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
        public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>();
    }

    public sealed class SphereCollider : Collider {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
    }

    public sealed class BoxCollider : Collider {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = new Vector3(1f, 1f, 1f);
    }

    public sealed class Rigidbody : Component {
        public bool isKinematic { get; set; }
        public Vector3 velocity { get; set; }
    }

    public struct RaycastHit {
        public Collider collider { get; internal set; }
        public Vector3 point { get; internal set; }
        public Vector3 normal { get; internal set; }
        public float distance { get; internal set; }
        public Transform transform => collider == null ? null : collider.transform;
    }

    public class Physics {
        public const int DefaultRaycastLayers = ~(1 << 2);

        /// <summary>Hits of the ray against the enabled sphere colliders, nearest first.</summary>
        public static int RaycastNonAlloc(Ray ray, RaycastHit[] results, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) {
            var hits = new List<RaycastHit>();
            var dir = ray.direction.normalized;
            // Only SphereCollider objects are tested, so a BoxCollider is never hit here, unlike
            // Unity, which tests every collider type.
            foreach (var sphere in Object.FindObjectsOfType<SphereCollider>()) {
                if (sphere == null || !sphere.enabled || (layerMask & (1 << sphere.gameObject.layer)) == 0) continue;
                var scale = sphere.transform.lossyScale;
                var c = sphere.transform.position + sphere.transform.rotation * new Vector3(sphere.center.x * scale.x, sphere.center.y * scale.y, sphere.center.z * scale.z);
                float r = sphere.radius * Mathf.Max(Mathf.Abs(scale.x), Mathf.Max(Mathf.Abs(scale.y), Mathf.Abs(scale.z)));
                var m = ray.origin - c;
                float b = Vector3.Dot(m, dir);
                float k = m.sqrMagnitude - r * r;
                if (k > 0f && b > 0f) continue;
                float disc = b * b - k;
                if (disc < 0f) continue;
                // A ray that starts inside a sphere hits it at distance 0 here, while Unity does
                // not detect a collider that contains the ray origin.
                float d = Mathf.Max(0f, -b - Mathf.Sqrt(disc));
                if (d > maxDistance) continue;
                var point = ray.origin + dir * d;
                hits.Add(new RaycastHit { collider = sphere, distance = d, point = point, normal = (point - c).normalized });
            }
            hits.Sort((x, y) => x.distance.CompareTo(y.distance));
            int n = System.Math.Min(hits.Count, results.Length);
            for (int i = 0; i < n; i++) results[i] = hits[i];
            return n;
        }
    }
}
