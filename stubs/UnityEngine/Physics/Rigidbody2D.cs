// Stand-in for the Unity engine (headless): 2D rigidbody, moved by the physics step (no forces are solved).
namespace UnityEngine {
    public enum RigidbodyType2D { Dynamic = 0, Kinematic = 1, Static = 2 }

    [System.Flags]
    public enum RigidbodyConstraints2D { None = 0, FreezePositionX = 1, FreezePositionY = 2, FreezeRotation = 4, FreezePosition = 3, FreezeAll = 7 }

    public enum ForceMode2D { Force = 0, Impulse = 1 }

    public sealed class Rigidbody2D : Component {
        static Rigidbody2D() { Physics2D.Hook(); }

        [System.NonSerialized] bool hasMove;
        [System.NonSerialized] Vector2 moveTarget;
        /// <summary>How far the body moved in the last step, per second (reported as relative velocity).</summary>
        [System.NonSerialized] internal Vector2 stepVelocity;
        bool m_Simulated = true;

        public RigidbodyType2D bodyType { get; set; }
        public bool isKinematic { get => bodyType == RigidbodyType2D.Kinematic; set => bodyType = value ? RigidbodyType2D.Kinematic : RigidbodyType2D.Dynamic; }
        public RigidbodyConstraints2D constraints { get; set; }

        /// <summary>A body no longer simulated takes its colliders out of their contacts at once.</summary>
        public bool simulated {
            get => m_Simulated;
            set {
                m_Simulated = value;
                if (value) return;
                foreach (var c in GetComponentsInChildren<Collider2D>(true))
                    if (c.attachedRigidbody == this) Physics2D.Leave(c);
            }
        }

        public float mass { get; set; } = 1f;
        public Vector2 velocity { get; set; }

        public Vector2 position {
            get => transform.position;
            set => transform.position = new Vector3(value.x, value.y, transform.position.z);
        }

        /// <summary>Moves the body to position at the next physics step.</summary>
        public void MovePosition(Vector2 position) {
            hasMove = true;
            moveTarget = position;
        }

        public void AddForce(Vector2 force) => AddForce(force, ForceMode2D.Force);

        public void AddForce(Vector2 force, ForceMode2D mode) {
            if (bodyType != RigidbodyType2D.Dynamic || mass <= 0f) return;
            velocity += force * ((mode == ForceMode2D.Force ? Time.fixedDeltaTime : 1f) / mass);
        }

        /// <summary>One physics step: a pending MovePosition, else the velocity of a dynamic or kinematic body.</summary>
        internal void Step(float dt) {
            var from = position;
            var to = from;
            if (hasMove) to = moveTarget;
            else if (bodyType != RigidbodyType2D.Static) to = from + velocity * dt;
            hasMove = false;
            if ((constraints & RigidbodyConstraints2D.FreezePositionX) != 0) to.x = from.x;
            if ((constraints & RigidbodyConstraints2D.FreezePositionY) != 0) to.y = from.y;
            if (to != from) position = to;
            stepVelocity = dt > 0f ? (to - from) * (1f / dt) : Vector2.zero;
        }
    }
}
