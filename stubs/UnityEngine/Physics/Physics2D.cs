// Stand-in for the Unity engine (headless): 2D physics queries and the fixed step that sends trigger/collision messages.
using System;
using System.Collections.Generic;

namespace UnityEngine {
    public enum SimulationMode2D { FixedUpdate = 0, Update = 1, Script = 2 }

    public struct ContactFilter2D {
        public bool useTriggers;
        public bool useLayerMask;
        public LayerMask layerMask;

        public ContactFilter2D NoFilter() {
            useTriggers = true;
            useLayerMask = false;
            return this;
        }

        public void SetLayerMask(LayerMask mask) {
            layerMask = mask;
            useLayerMask = true;
        }

        internal bool Accepts(Collider2D c) {
            if (!useTriggers && c.isTrigger) return false;
            return !useLayerMask || ((int)layerMask & (1 << c.gameObject.layer)) != 0;
        }
    }

    public struct RaycastHit2D {
        public Collider2D collider { get; internal set; }
        public Vector2 point { get; internal set; }
        public Vector2 normal { get; internal set; }
        public Vector2 centroid { get; internal set; }
        public float distance { get; internal set; }
        public float fraction { get; internal set; }
        public Rigidbody2D rigidbody => collider == null ? null : collider.attachedRigidbody;
        public Transform transform => collider == null ? null : collider.transform;
        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public struct ContactPoint2D {
        public Vector2 point { get; internal set; }
        public Vector2 normal { get; internal set; }
        public Vector2 relativeVelocity { get; internal set; }
        public Collider2D collider { get; internal set; }
        public Collider2D otherCollider { get; internal set; }
    }

    /// <summary>What a collision message carries: collider is the other object's, otherCollider the receiver's.</summary>
    public class Collision2D {
        public Collider2D collider { get; internal set; }
        public Collider2D otherCollider { get; internal set; }
        public Vector2 relativeVelocity { get; internal set; }
        public Rigidbody2D rigidbody => collider == null ? null : collider.attachedRigidbody;
        public Rigidbody2D otherRigidbody => otherCollider == null ? null : otherCollider.attachedRigidbody;
        public GameObject gameObject => collider == null ? null : collider.gameObject;
        public Transform transform => collider == null ? null : collider.transform;

        /// <summary>
        /// The index is ignored, and the one contact is rebuilt from the two shapes as they are
        /// now; Unity returns the points stored at the step.
        /// </summary>
        public ContactPoint2D GetContact(int index) => Physics2D.Contact(otherCollider, collider);

        /// <summary>
        /// Fills at most one contact, where Unity can give two per collision.
        /// </summary>
        public int GetContacts(ContactPoint2D[] contacts) {
            if (contacts.Length == 0) return 0;
            contacts[0] = GetContact(0);
            return 1;
        }
    }

    public class Physics2D {
        public const int IgnoreRaycastLayer = 1 << 2;
        public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;
        public const int AllLayers = ~0;

        public static SimulationMode2D simulationMode { get; set; }
        public static bool queriesHitTriggers { get; set; } = true;

        static readonly bool[,] ignoredLayers = new bool[32, 32];
        static readonly HashSet<(Collider2D, Collider2D)> ignoredPairs = new HashSet<(Collider2D, Collider2D)>();
        /// <summary>Pairs touching after the last step, with whether they touch as triggers.</summary>
        static Dictionary<(Collider2D, Collider2D), bool> touching = new Dictionary<(Collider2D, Collider2D), bool>();
        static bool hooked;

        /// <summary>Subscribes the physics step to the frame loop once (called when the first body or collider exists).</summary>
        internal static void Hook() {
            if (hooked) return;
            hooked = true;
            EngineLoop.FixedStep += () => {
                // Update mode also runs on the fixed step with fixedDeltaTime here; in that mode
                // Unity steps the physics once per frame by Time.deltaTime.
                if (simulationMode != SimulationMode2D.Script) Simulate(Time.fixedDeltaTime);
            };
        }

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true) {
            ignoredLayers[layer1, layer2] = ignore;
            ignoredLayers[layer2, layer1] = ignore;
        }

        public static bool GetIgnoreLayerCollision(int layer1, int layer2) => ignoredLayers[layer1, layer2];

        public static void IgnoreCollision(Collider2D collider1, Collider2D collider2, bool ignore = true) {
            if (ignore) { ignoredPairs.Add((collider1, collider2)); ignoredPairs.Add((collider2, collider1)); }
            else { ignoredPairs.Remove((collider1, collider2)); ignoredPairs.Remove((collider2, collider1)); }
        }

        public static bool GetIgnoreCollision(Collider2D collider1, Collider2D collider2) => ignoredPairs.Contains((collider1, collider2));

        // ---- queries ----

        public static Collider2D OverlapPoint(Vector2 point, int layerMask = DefaultRaycastLayers) =>
            First(Overlap(new Shape2D { kind = ShapeKind.Circle, center = point }, layerMask));

        public static int OverlapPointNonAlloc(Vector2 point, Collider2D[] results, int layerMask = DefaultRaycastLayers) =>
            Fill(Overlap(new Shape2D { kind = ShapeKind.Circle, center = point }, layerMask), results);

        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask = DefaultRaycastLayers) =>
            First(Overlap(Circle(point, radius), layerMask));

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask = DefaultRaycastLayers) =>
            Overlap(Circle(point, radius), layerMask).ToArray();

        public static int OverlapCircleNonAlloc(Vector2 point, float radius, Collider2D[] results, int layerMask = DefaultRaycastLayers) =>
            Fill(Overlap(Circle(point, radius), layerMask), results);

        /// <summary>
        /// angle is ignored here and in the two calls below, so the box stays axis-aligned, unlike
        /// Unity, which rotates it.
        /// </summary>
        public static Collider2D OverlapBox(Vector2 point, Vector2 size, float angle, int layerMask = DefaultRaycastLayers) =>
            First(Overlap(Box(point, size), layerMask));

        public static Collider2D[] OverlapBoxAll(Vector2 point, Vector2 size, float angle, int layerMask = DefaultRaycastLayers) =>
            Overlap(Box(point, size), layerMask).ToArray();

        public static int OverlapBoxNonAlloc(Vector2 point, Vector2 size, float angle, Collider2D[] results, int layerMask = DefaultRaycastLayers) =>
            Fill(Overlap(Box(point, size), layerMask), results);

        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) =>
            FirstHit(Cast(origin, 0f, direction, distance, layerMask));

        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) =>
            Cast(origin, 0f, direction, distance, layerMask).ToArray();

        public static int RaycastNonAlloc(Vector2 origin, Vector2 direction, RaycastHit2D[] results, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) =>
            Fill(Cast(origin, 0f, direction, distance, layerMask), results);

        public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask = DefaultRaycastLayers) =>
            FirstHit(Cast(start, 0f, end - start, (end - start).magnitude, layerMask));

        public static int LinecastNonAlloc(Vector2 start, Vector2 end, RaycastHit2D[] results, int layerMask = DefaultRaycastLayers) =>
            Fill(Cast(start, 0f, end - start, (end - start).magnitude, layerMask), results);

        /// <summary>
        /// Against boxes the cast grows the box by radius with square corners, so near a corner it
        /// can hit where Unity's rounded sweep passes by.
        /// </summary>
        public static RaycastHit2D CircleCast(Vector2 origin, float radius, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) =>
            FirstHit(Cast(origin, radius, direction, distance, layerMask));

        public static RaycastHit2D[] CircleCastAll(Vector2 origin, float radius, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) =>
            Cast(origin, radius, direction, distance, layerMask).ToArray();

        public static int CircleCastNonAlloc(Vector2 origin, float radius, Vector2 direction, RaycastHit2D[] results, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers) =>
            Fill(Cast(origin, radius, direction, distance, layerMask), results);

        /// <summary>Contact points of collider with every collider it touched at the last step.</summary>
        public static int GetContacts(Collider2D collider, ContactPoint2D[] contacts) {
            // One point per touching pair, rebuilt from the current shapes; Unity can give two
            // points per pair, taken from the last step.
            int count = 0;
            foreach (var pair in touching.Keys) {
                if (count >= contacts.Length) break;
                if (pair.Item1 == collider && pair.Item2 != null) contacts[count++] = Contact(collider, pair.Item2);
                else if (pair.Item2 == collider && pair.Item1 != null) contacts[count++] = Contact(collider, pair.Item1);
            }
            return count;
        }

        /// <summary>Runs one physics step of the given length: moves the bodies, then sends the contact messages.</summary>
        public static void Simulate(float step) {
            foreach (var body in Object.FindObjectsOfType<Rigidbody2D>())
                if (body.simulated) body.Step(step);

            var colliders = LiveColliders();
            int count = colliders.Count;
            var bodies = new Rigidbody2D[count];
            var shapes = new Shape2D[count];
            for (int i = 0; i < count; i++) {
                bodies[i] = colliders[i].attachedRigidbody;
                shapes[i] = colliders[i].Shape();
            }
            var now = new Dictionary<(Collider2D, Collider2D), bool>();
            for (int i = 0; i < count; i++) {
                var a = colliders[i];
                var ra = bodies[i];
                for (int j = i + 1; j < count; j++) {
                    var b = colliders[j];
                    var rb = bodies[j];
                    if (ra == null && rb == null) continue;
                    if (ra == rb) continue;
                    if (ignoredLayers[a.gameObject.layer, b.gameObject.layer] || ignoredPairs.Contains((a, b))) continue;
                    bool trigger = a.isTrigger || b.isTrigger;
                    if (!trigger && !IsDynamic(ra) && !IsDynamic(rb)) continue;
                    if (!shapes[i].Overlaps(shapes[j])) continue;
                    var key = touching.ContainsKey((b, a)) ? (b, a) : (a, b);
                    now[key] = trigger;
                }
            }

            // A pair touches from when its message is sent: a collider that goes away in a handler
            // (Leave) sends the exits of the pairs told so far, and its pairs still to come are skipped.
            var before = touching;
            var told = new HashSet<(Collider2D, Collider2D)>();
            touching = new Dictionary<(Collider2D, Collider2D), bool>();
            foreach (var pair in now) {
                if (!Live(pair.Key.Item1) || !Live(pair.Key.Item2)) continue;
                bool stay = before.TryGetValue(pair.Key, out bool wasTrigger) && wasTrigger == pair.Value;
                touching[pair.Key] = pair.Value;
                told.Add(pair.Key);
                Send(pair.Key.Item1, pair.Key.Item2, pair.Value, stay ? "Stay" : "Enter");
            }
            foreach (var pair in before) {
                if (told.Contains(pair.Key)) continue;
                Send(pair.Key.Item1, pair.Key.Item2, pair.Value, "Exit");
            }
        }

        /// <summary>
        /// Sends at once the exits of every pair the collider touches, as the engine does when a collider
        /// is disabled or destroyed, its object deactivated or its body no longer simulated.
        /// </summary>
        internal static void Leave(Collider2D collider) {
            var left = new List<(Collider2D, Collider2D)>();
            foreach (var pair in touching.Keys)
                if (ReferenceEquals(pair.Item1, collider) || ReferenceEquals(pair.Item2, collider)) left.Add(pair);
            foreach (var pair in left)
                if (touching.Remove(pair, out bool trigger)) Send(pair.Item1, pair.Item2, trigger, "Exit");
        }

        // ---- helpers ----

        /// <summary>Colliders that exist, are enabled, on active objects, and whose body (if any) is simulated.</summary>
        internal static List<Collider2D> LiveColliders() {
            var list = new List<Collider2D>();
            foreach (var c in Object.FindObjectsOfType<Collider2D>())
                if (Live(c)) list.Add(c);
            return list;
        }

        static bool Live(Collider2D c) {
            if (c == null || !c.enabled || !c.gameObject.activeInHierarchy) return false;
            var body = c.attachedRigidbody;
            return body == null || body.simulated;
        }

        internal static Vector3 WorldScale(Transform t) => t.lossyScale;

        /// <summary>
        /// Approximates the contact: the point is the other shape's closest point to this shape's
        /// center and the normal runs between the centers, not the real manifold that Unity
        /// computes.
        /// </summary>
        internal static ContactPoint2D Contact(Collider2D self, Collider2D other) {
            var s = self.Shape();
            var o = other.Shape();
            var normal = s.center - o.center;
            normal = normal.sqrMagnitude > 0f ? normal.normalized : new Vector2(0f, 1f);
            return new ContactPoint2D {
                point = o.ClosestPoint(s.center),
                normal = normal,
                relativeVelocity = Velocity(other) - Velocity(self),
                collider = other,
                otherCollider = self,
            };
        }

        static Vector2 Velocity(Collider2D c) {
            var body = c == null ? null : c.attachedRigidbody;
            return body == null ? Vector2.zero : body.stepVelocity;
        }

        static bool IsDynamic(Rigidbody2D body) => body != null && body.bodyType == RigidbodyType2D.Dynamic;

        /// <summary>Sends OnTrigger/OnCollision{phase}2D to the MonoBehaviours of both sides (collider and body objects).</summary>
        static void Send(Collider2D a, Collider2D b, bool trigger, string phase) {
            string message = (trigger ? "OnTrigger" : "OnCollision") + phase + "2D";
            SendTo(a, b, trigger, message);
            SendTo(b, a, trigger, message);
        }

        static void SendTo(Collider2D self, Collider2D other, bool trigger, string message) {
            if (self == null) return;
            object arg = other;
            if (!trigger) arg = new Collision2D { collider = other, otherCollider = self, relativeVelocity = Velocity(other) - Velocity(self) };
            var go = self.gameObject;
            go.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
            var body = self.attachedRigidbody;
            if (body != null && body.gameObject != go) body.gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
        }

        static Shape2D Circle(Vector2 p, float r) => new Shape2D { kind = ShapeKind.Circle, center = p, radius = r };
        static Shape2D Box(Vector2 p, Vector2 size) => new Shape2D { kind = ShapeKind.Box, center = p, half = size * 0.5f };

        static List<Collider2D> Overlap(Shape2D shape, int layerMask) {
            var found = new List<Collider2D>();
            foreach (var c in LiveColliders())
                if (Hits(c, layerMask) && shape.Overlaps(c.Shape())) found.Add(c);
            return found;
        }

        static List<RaycastHit2D> Cast(Vector2 origin, float radius, Vector2 direction, float distance, int layerMask) {
            var hits = new List<RaycastHit2D>();
            if (direction.sqrMagnitude <= 0f) return hits;
            var dir = direction.normalized;
            foreach (var c in LiveColliders()) {
                if (!Hits(c, layerMask)) continue;
                var shape = c.Shape();
                if (!shape.Ray(origin, dir, distance, radius, out float d, out Vector2 normal)) continue;
                var centroid = origin + dir * d;
                hits.Add(new RaycastHit2D {
                    collider = c,
                    distance = d,
                    centroid = centroid,
                    normal = normal,
                    point = radius > 0f ? centroid - normal * radius : centroid,
                    fraction = float.IsInfinity(distance) || distance <= 0f ? 0f : d / distance,
                });
            }
            hits.Sort((x, y) => x.distance.CompareTo(y.distance));
            return hits;
        }

        static bool Hits(Collider2D c, int layerMask) =>
            (layerMask & (1 << c.gameObject.layer)) != 0 && (queriesHitTriggers || !c.isTrigger);

        static Collider2D First(List<Collider2D> found) => found.Count > 0 ? found[0] : null;
        static RaycastHit2D FirstHit(List<RaycastHit2D> hits) => hits.Count > 0 ? hits[0] : default;

        static int Fill<T>(List<T> found, T[] results) {
            int n = Math.Min(found.Count, results.Length);
            for (int i = 0; i < n; i++) results[i] = found[i];
            return n;
        }
    }
}
