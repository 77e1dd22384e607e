// Stand-in for the Unity engine (headless): a video player that shows nothing and reaches its loop point after the clip's length.
namespace UnityEngine.Video {
    public enum VideoRenderMode { CameraFarPlane = 0, CameraNearPlane = 1, RenderTexture = 2, MaterialOverride = 3, APIOnly = 4 }
    public enum VideoSource { VideoClip = 0, Url = 1 }

    public sealed class VideoClip : Object {
        /// <summary>Seconds; set by whoever builds the clip.</summary>
        public double length { get; internal set; }
    }

    /// <summary>
    /// Prepare completes at the next frame; a played video runs for its clip's length (a fixed
    /// default for a url), in unscaled time, then raises loopPointReached (and stops unless looping).
    /// </summary>
    public sealed class VideoPlayer : Behaviour {
        /// <summary>How long a video given by url "plays", in seconds.</summary>
        internal const double DefaultLength = 1.0;

        public delegate void EventHandler(VideoPlayer source);

        static VideoPlayer() {
            EngineLoop.AfterUpdate += () => {
                foreach (var player in Object.FindObjectsOfType<VideoPlayer>())
                    if (player != null) player.Advance(Time.unscaledDeltaTime);
            };
        }

        [System.NonSerialized] bool preparing;
        [System.NonSerialized] bool playing;
        [System.NonSerialized] bool paused;
        VideoClip videoClip;
        string videoUrl;

        public event EventHandler prepareCompleted;
        public event EventHandler loopPointReached;

        public VideoSource source { get; set; }
        public VideoClip clip { get => videoClip; set { videoClip = value; source = VideoSource.VideoClip; isPrepared = false; } }
        public string url { get => videoUrl; set { videoUrl = value; source = VideoSource.Url; isPrepared = false; } }
        public bool isLooping { get; set; }
        public bool playOnAwake { get; set; } = true;
        public VideoRenderMode renderMode { get; set; }
        public Camera targetCamera { get; set; }
        public RenderTexture targetTexture { get; set; }
        public float playbackSpeed { get; set; } = 1f;
        [field: System.NonSerialized] public bool isPrepared { get; private set; }
        public bool isPlaying => playing && !paused;
        public bool isPaused => paused;
        [field: System.NonSerialized] public double time { get; set; }
        public double length => source == VideoSource.VideoClip ? (videoClip != null ? videoClip.length : 0.0) : (string.IsNullOrEmpty(videoUrl) ? 0.0 : DefaultLength);

        public void Prepare() {
            if (!isPrepared) preparing = true;
        }

        public void Play() {
            if (!isPrepared) preparing = true;
            playing = true;
            paused = false;
        }

        public void Pause() { if (playing) paused = true; }

        public void Stop() {
            playing = false;
            paused = false;
            preparing = false;
            isPrepared = false;
            time = 0.0;
        }

        void Advance(float deltaTime) {
            if (!enabled || !gameObject.activeInHierarchy) return;
            if (preparing) {
                preparing = false;
                isPrepared = true;
                prepareCompleted?.Invoke(this);
                return;
            }
            if (!playing || paused) return;
            time += deltaTime * playbackSpeed;
            if (time < length) return;
            if (isLooping) time = length > 0.0 ? time % length : 0.0;
            else { playing = false; time = 0.0; }
            loopPointReached?.Invoke(this);
        }
    }
}
