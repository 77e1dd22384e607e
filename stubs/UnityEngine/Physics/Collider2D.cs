// Stand-in for the Unity engine (headless): 2D colliders, with circle and box geometry for queries and contacts.
using System.Collections.Generic;

namespace UnityEngine {
    public class Collider2D : Behaviour {
        static Collider2D() { Physics2D.Hook(); }

        public bool isTrigger { get; set; }
        public Vector2 offset { get; set; }

        public Rigidbody2D attachedRigidbody => GetComponentInParent<Rigidbody2D>();

        public Bounds bounds {
            get {
                var s = Shape();
                if (s.kind == ShapeKind.Circle) return new Bounds(s.center, new Vector3(s.radius * 2f, s.radius * 2f, 0f));
                if (s.kind == ShapeKind.Box) return new Bounds(s.center, new Vector3(s.half.x * 2f, s.half.y * 2f, 0f));
                // Colliders with no shape here (base, edge, composite, empty polygon) get a
                // zero-size box at the object's position, while Unity gives their real extent.
                return new Bounds(transform.position, Vector3.zero);
            }
        }

        public bool OverlapPoint(Vector2 point) => Shape().Overlaps(new Shape2D { kind = ShapeKind.Circle, center = point });

        public int OverlapCollider(ContactFilter2D contactFilter, Collider2D[] results) {
            int count = 0;
            var mine = Shape();
            foreach (var other in Physics2D.LiveColliders()) {
                if (count >= results.Length) break;
                if (other == this || !contactFilter.Accepts(other)) continue;
                if (mine.Overlaps(other.Shape())) results[count++] = other;
            }
            return count;
        }

        public int OverlapCollider(ContactFilter2D contactFilter, List<Collider2D> results) {
            results.Clear();
            var mine = Shape();
            foreach (var other in Physics2D.LiveColliders())
                if (other != this && contactFilter.Accepts(other) && mine.Overlaps(other.Shape())) results.Add(other);
            return results.Count;
        }

        /// <summary>
        /// Tests the shapes' overlap right now, with no layer, ignore or trigger settings; Unity's
        /// IsTouching reports the contacts found at the last physics step.
        /// </summary>
        public bool IsTouching(Collider2D collider) => collider != null && Shape().Overlaps(collider.Shape());

        /// <summary>The world shape: position plus offset, scaled by the transform (rotation is ignored).</summary>
        internal Shape2D Shape() {
            var scale = Physics2D.WorldScale(transform);
            Vector2 center = (Vector2)transform.position + new Vector2(offset.x * scale.x, offset.y * scale.y);
            var shape = LocalShape();
            shape.center = center + shape.center;
            shape.radius *= Mathf.Max(Mathf.Abs(scale.x), Mathf.Abs(scale.y));
            shape.half = new Vector2(shape.half.x * Mathf.Abs(scale.x), shape.half.y * Mathf.Abs(scale.y));
            return shape;
        }

        /// <summary>The shape in local units around the offset point; colliders without geometry here give None.</summary>
        internal virtual Shape2D LocalShape() => new Shape2D { kind = ShapeKind.None };
    }

    public sealed class CircleCollider2D : Collider2D {
        public float radius { get; set; } = 0.5f;
        internal override Shape2D LocalShape() => new Shape2D { kind = ShapeKind.Circle, radius = radius };
    }

    public sealed class BoxCollider2D : Collider2D {
        public Vector2 size { get; set; } = new Vector2(1f, 1f);
        internal override Shape2D LocalShape() => new Shape2D { kind = ShapeKind.Box, half = size * 0.5f };
    }

    public sealed class CapsuleCollider2D : Collider2D {
        public Vector2 size { get; set; } = new Vector2(1f, 1f);
        /// <summary>
        /// A capsule is treated as a full box of its size, so its corners overlap things that
        /// Unity's rounded ends would miss.
        /// </summary>
        internal override Shape2D LocalShape() => new Shape2D { kind = ShapeKind.Box, half = size * 0.5f };
    }

    public sealed class PolygonCollider2D : Collider2D {
        public Vector2[] points { get; set; } = new Vector2[0];

        internal override Shape2D LocalShape() {
            if (points == null || points.Length == 0) return new Shape2D { kind = ShapeKind.None };
            Vector2 min = points[0], max = points[0];
            foreach (var p in points) {
                min = new Vector2(Mathf.Min(min.x, p.x), Mathf.Min(min.y, p.y));
                max = new Vector2(Mathf.Max(max.x, p.x), Mathf.Max(max.y, p.y));
            }
            // The polygon becomes the box around its points, so concave or slanted shapes overlap
            // more than in Unity.
            return new Shape2D { kind = ShapeKind.Box, center = (min + max) * 0.5f, half = (max - min) * 0.5f };
        }
    }

    /// <summary>A line collider; it holds its points but takes no part in overlaps here.</summary>
    public sealed class EdgeCollider2D : Collider2D {
        public Vector2[] points { get; set; } = new Vector2[0];
        public int pointCount => points == null ? 0 : points.Length;
    }

    public sealed class CompositeCollider2D : Collider2D {
        /// <summary>
        /// Unity builds merged geometry from the colliders used by the composite; here it does
        /// nothing and the composite has no shape, so it never overlaps.
        /// </summary>
        public void GenerateGeometry() { }
    }

    public class Effector2D : Behaviour { }

    public sealed class PointEffector2D : Effector2D {
        /// <summary>
        /// Stored only; nothing here applies the force that Unity's effector exerts on bodies.
        /// </summary>
        public float forceMagnitude { get; set; }
    }

    internal enum ShapeKind { None, Circle, Box }

    /// <summary>An axis-aligned box or a circle in world space.</summary>
    internal struct Shape2D {
        public ShapeKind kind;
        public Vector2 center;
        public float radius;
        public Vector2 half;

        public bool Overlaps(Shape2D o) {
            if (kind == ShapeKind.None || o.kind == ShapeKind.None) return false;
            if (kind == ShapeKind.Circle && o.kind == ShapeKind.Circle)
                return (center - o.center).sqrMagnitude <= (radius + o.radius) * (radius + o.radius);
            if (kind == ShapeKind.Box && o.kind == ShapeKind.Box)
                return Mathf.Abs(center.x - o.center.x) <= half.x + o.half.x && Mathf.Abs(center.y - o.center.y) <= half.y + o.half.y;
            var box = kind == ShapeKind.Box ? this : o;
            var circle = kind == ShapeKind.Box ? o : this;
            return (box.ClosestPoint(circle.center) - circle.center).sqrMagnitude <= circle.radius * circle.radius;
        }

        public Vector2 ClosestPoint(Vector2 p) {
            if (kind == ShapeKind.Circle) {
                var d = p - center;
                return d.sqrMagnitude <= radius * radius ? p : center + d.normalized * radius;
            }
            return new Vector2(Mathf.Clamp(p.x, center.x - half.x, center.x + half.x), Mathf.Clamp(p.y, center.y - half.y, center.y + half.y));
        }

        /// <summary>First hit of a ray (unit direction) against this shape grown by inflate; distance 0 when it starts inside.</summary>
        public bool Ray(Vector2 origin, Vector2 dir, float maxDistance, float inflate, out float distance, out Vector2 normal) {
            distance = 0f;
            normal = dir * -1f;
            if (kind == ShapeKind.Circle) {
                float r = radius + inflate;
                var m = origin - center;
                float c = m.sqrMagnitude - r * r;
                if (c <= 0f) return true;
                float b = Vector2.Dot(m, dir);
                if (b > 0f) return false;
                float disc = b * b - c;
                if (disc < 0f) return false;
                distance = -b - Mathf.Sqrt(disc);
                if (distance > maxDistance) return false;
                normal = (origin + dir * distance - center).normalized;
                return true;
            }
            if (kind == ShapeKind.Box) {
                var h = half + new Vector2(inflate, inflate);
                float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
                Vector2 n = Vector2.zero;
                for (int axis = 0; axis < 2; axis++) {
                    float o = axis == 0 ? origin.x - center.x : origin.y - center.y;
                    float d = axis == 0 ? dir.x : dir.y;
                    float e = axis == 0 ? h.x : h.y;
                    if (Mathf.Abs(d) < 1e-8f) {
                        if (Mathf.Abs(o) > e) return false;
                        continue;
                    }
                    float t1 = (-e - o) / d, t2 = (e - o) / d;
                    float sign = -1f;
                    if (t1 > t2) { var t = t1; t1 = t2; t2 = t; sign = 1f; }
                    if (t1 > tmin) { tmin = t1; n = axis == 0 ? new Vector2(sign, 0f) : new Vector2(0f, sign); }
                    tmax = Mathf.Min(tmax, t2);
                    if (tmin > tmax) return false;
                }
                if (tmax < 0f) return false;
                if (tmin <= 0f) return true;
                if (tmin > maxDistance) return false;
                distance = tmin;
                normal = n;
                return true;
            }
            return false;
        }
    }
}
