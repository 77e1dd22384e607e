// Stand-in for the Unity engine (headless): cameras (projection maths from the transform and size, nothing drawn) and lights.
namespace UnityEngine {
    /// <summary>
    /// Cameras compute projections between world, viewport and screen space from the transform, the
    /// field of view or orthographic size, and the pixel rectangle; nothing is rendered, and lights
    /// only keep their settings.
    /// </summary>
    public enum CameraClearFlags { Skybox = 1, Color = 2, SolidColor = 2, Depth = 3, Nothing = 4 }

    public sealed class Camera : Behaviour {
        float? fixedAspect;

        /// <summary>The first enabled camera tagged MainCamera, else the first enabled camera (on active objects).</summary>
        public static Camera main {
            get {
                Camera first = null;
                foreach (var camera in Object.FindObjectsOfType<Camera>()) {
                    if (camera == null || !camera.enabled) continue;
                    if (camera.CompareTag("MainCamera")) return camera;
                    // With no enabled camera tagged MainCamera, this falls back to the first
                    // enabled camera, unlike Unity, where Camera.main is null then.
                    if (first == null) first = camera;
                }
                return first;
            }
        }

        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public float fieldOfView { get; set; } = 60f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public float depth { get; set; }
        public Color backgroundColor { get; set; }
        public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
        public int cullingMask { get; set; } = -1;
        public int eventMask { get; set; } = -1;
        public RenderTexture targetTexture { get; set; }
        /// <summary>Normalized viewport rectangle on the screen.</summary>
        public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);

        public int pixelWidth => targetTexture != null ? targetTexture.width : (int)(Screen.width * rect.width);
        public int pixelHeight => targetTexture != null ? targetTexture.height : (int)(Screen.height * rect.height);

        public Rect pixelRect {
            get {
                float w = targetTexture != null ? targetTexture.width : Screen.width;
                float h = targetTexture != null ? targetTexture.height : Screen.height;
                return new Rect(rect.x * w, rect.y * h, pixelWidth, pixelHeight);
            }
        }

        public float aspect {
            get => fixedAspect ?? (pixelHeight > 0 ? (float)pixelWidth / pixelHeight : 1f);
            set => fixedAspect = value;
        }

        public void ResetAspect() => fixedAspect = null;

        public Vector3 WorldToViewportPoint(Vector3 position) {
            var d = position - transform.position;
            var rotation = transform.rotation;
            float x = Vector3.Dot(d, rotation * Vector3.right);
            float y = Vector3.Dot(d, rotation * Vector3.up);
            float z = Vector3.Dot(d, rotation * Vector3.forward);
            float halfHeight = HalfHeightAt(z);
            if (halfHeight == 0f) return new Vector3(0.5f, 0.5f, z);
            return new Vector3(0.5f + x / (2f * halfHeight * aspect), 0.5f + y / (2f * halfHeight), z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position) {
            float z = position.z;
            float halfHeight = HalfHeightAt(z);
            float x = (position.x - 0.5f) * 2f * halfHeight * aspect;
            float y = (position.y - 0.5f) * 2f * halfHeight;
            var rotation = transform.rotation;
            return transform.position + rotation * Vector3.right * x + rotation * Vector3.up * y + rotation * Vector3.forward * z;
        }

        public Vector3 WorldToScreenPoint(Vector3 position) => ViewportToScreenPoint(WorldToViewportPoint(position));
        public Vector3 ScreenToWorldPoint(Vector3 position) => ViewportToWorldPoint(ScreenToViewportPoint(position));

        public Vector3 ViewportToScreenPoint(Vector3 position) {
            var r = pixelRect;
            return new Vector3(r.x + position.x * r.width, r.y + position.y * r.height, position.z);
        }

        public Vector3 ScreenToViewportPoint(Vector3 position) {
            var r = pixelRect;
            return new Vector3(r.width > 0f ? (position.x - r.x) / r.width : 0f, r.height > 0f ? (position.y - r.y) / r.height : 0f, position.z);
        }

        /// <summary>A ray from the near plane through the viewport point.</summary>
        public Ray ViewportPointToRay(Vector3 position) {
            var origin = ViewportToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
            var direction = orthographic ? transform.rotation * Vector3.forward : (origin - transform.position).normalized;
            return new Ray(origin, direction);
        }

        public Ray ScreenPointToRay(Vector3 position) => ViewportPointToRay(ScreenToViewportPoint(position));

        /// <summary>Half the view height at distance z in front of the camera.</summary>
        float HalfHeightAt(float z) => orthographic ? orthographicSize : z * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
    }

    public enum LightType { Spot = 0, Directional = 1, Point = 2, Area = 3 }

    public sealed class Light : Behaviour {
        public LightType type { get; set; } = LightType.Point;
        public Color color { get; set; } = Color.white;
        public float intensity { get; set; } = 1f;
        public float range { get; set; } = 10f;
    }
}
