// Stand-in for ProCamera2D (2D camera follow and shake, headless). The enums and interfaces of the
// library that the game keeps stay in src/Com/LuisPedroFonseca/ProCamera2D.
using System.Collections.Generic;
using UnityEngine;

namespace Com.LuisPedroFonseca.ProCamera2D {
    /// <summary>A transform the camera follows, with its weight on each axis.</summary>
    public class CameraTarget {
        public Transform TargetTransform;
        public float TargetInfluenceH = 1f;
        public float TargetInfluenceV = 1f;
        public Vector2 TargetOffset;
    }

    /// <summary>
    /// Follows its targets when the game calls Move (it drives the camera by hand each frame): the
    /// camera (the Camera on this object) goes at once to the targets' weighted midpoint plus the offsets.
    /// </summary>
    public class ProCamera2D : MonoBehaviour {
        static ProCamera2D instance;

        readonly List<CameraTarget> targets = new List<CameraTarget>();

        public Camera GameCamera;
        public float OffsetX;
        public float OffsetY;
        /// <summary>
        /// Never read, so offsets are always added in world units; ProCamera2D, with this set,
        /// takes them as fractions of the screen size.
        /// </summary>
        public bool IsRelativeOffset;
        public bool FollowHorizontal = true;
        public bool FollowVertical = true;

        public Vector3 TargetsMidPoint { get; private set; }

        public static ProCamera2D Instance {
            get {
                if (instance == null) instance = FindObjectOfType<ProCamera2D>();
                return instance;
            }
        }

        public Vector3 LocalPosition {
            get { return GameCamera != null ? GameCamera.transform.localPosition : transform.localPosition; }
        }

        void Awake() {
            instance = this;
            if (GameCamera == null) GameCamera = GetComponent<Camera>();
        }

        public void Move(float deltaTime) {
            if (GameCamera == null || !HasInfluence()) return;
            RecalculateTargetsMidPoint();
            Vector3 position = GameCamera.transform.position;
            if (FollowHorizontal) position.x = TargetsMidPoint.x + OffsetX;
            if (FollowVertical) position.y = TargetsMidPoint.y + OffsetY;
            GameCamera.transform.position = position;
        }

        bool HasInfluence() {
            foreach (CameraTarget target in targets) {
                if (target.TargetTransform != null && (target.TargetInfluenceH > 0f || target.TargetInfluenceV > 0f)) return true;
            }
            return false;
        }

        /// <summary>
        /// duration is ignored and the target weighs in fully at once; ProCamera2D fades its
        /// influence in over that many seconds, as RemoveCameraTarget and
        /// AdjustCameraTargetInfluence do with their durations.
        /// </summary>
        public CameraTarget AddCameraTarget(Transform targetTransform, float targetInfluenceH = 1f, float targetInfluenceV = 1f, float duration = 0f, Vector2 targetOffset = default(Vector2)) {
            CameraTarget target = new CameraTarget {
                TargetTransform = targetTransform,
                TargetInfluenceH = targetInfluenceH,
                TargetInfluenceV = targetInfluenceV,
                TargetOffset = targetOffset
            };
            targets.Add(target);
            return target;
        }

        public void RemoveCameraTarget(Transform targetTransform, float duration = 0f) {
            targets.RemoveAll(t => t.TargetTransform == targetTransform);
        }

        public void RemoveAllCameraTargets(float duration = 0f) {
            targets.Clear();
        }

        public CameraTarget GetCameraTarget(Transform targetTransform) {
            return targets.Find(t => t.TargetTransform == targetTransform);
        }

        public void AdjustCameraTargetInfluence(CameraTarget cameraTarget, float targetInfluenceH, float targetInfluenceV, float duration = 0f) {
            if (cameraTarget == null) return;
            cameraTarget.TargetInfluenceH = targetInfluenceH;
            cameraTarget.TargetInfluenceV = targetInfluenceV;
        }

        /// <summary>The targets' midpoint weighted by their influences (z is 0); unchanged when no target weighs.</summary>
        public void RecalculateTargetsMidPoint() {
            float h = 0f, v = 0f, weightH = 0f, weightV = 0f;
            foreach (CameraTarget target in targets) {
                if (target.TargetTransform == null) continue;
                Vector3 position = target.TargetTransform.position;
                h += (position.x + target.TargetOffset.x) * target.TargetInfluenceH;
                v += (position.y + target.TargetOffset.y) * target.TargetInfluenceV;
                weightH += target.TargetInfluenceH;
                weightV += target.TargetInfluenceV;
            }
            Vector3 midPoint = TargetsMidPoint;
            if (weightH > 0f) midPoint.x = h / weightH;
            if (weightV > 0f) midPoint.y = v / weightV;
            midPoint.z = 0f;
            TargetsMidPoint = midPoint;
        }

        public void CenterOnTargets() {
            RecalculateTargetsMidPoint();
            MoveCameraInstantlyToPosition(new Vector2(TargetsMidPoint.x + OffsetX, TargetsMidPoint.y + OffsetY));
        }

        /// <summary>Moves the camera's x and y; its depth stays.</summary>
        public void MoveCameraInstantlyToPosition(Vector2 cameraPos) {
            if (GameCamera == null) return;
            Vector3 position = GameCamera.transform.position;
            position.x = cameraPos.x;
            position.y = cameraPos.y;
            GameCamera.transform.position = position;
        }

        /// <summary>
        /// Empty, since with no smoothing there is no follow state to reset, unlike ProCamera2D,
        /// which clears its smoothed movement here.
        /// </summary>
        public void ResetMovement() {
        }
    }

    /// <summary>Camera shakes: presentational, nothing moves headless.</summary>
    public class ProCamera2DShake : MonoBehaviour {
        static ProCamera2DShake instance;

        public bool isShakeAllowed = true;

        public static ProCamera2DShake Instance {
            get {
                if (instance == null) instance = FindObjectOfType<ProCamera2DShake>();
                return instance;
            }
        }

        void Awake() {
            instance = this;
        }

        public void Shake(ShakePreset preset) {
        }

        public void ConstantShake(ConstantShakePreset preset) {
        }

        public void StopConstantShaking(float duration = 0.3f) {
        }

        public void StopShaking() {
        }

        public void SetRotation(Vector3 rotation) {
        }
    }

    public class ShakePreset : ScriptableObject {
    }

    public class ConstantShakePreset : ScriptableObject {
    }
}
