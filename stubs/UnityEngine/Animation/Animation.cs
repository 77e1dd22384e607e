// Stand-in for the Unity engine (headless): the legacy Animation component (plays one clip for its length, sends its events).
using System.Collections.Generic;

namespace UnityEngine {
    public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

    public enum AnimationCullingType { AlwaysAnimate = 0, BasedOnRenderers = 1 }

    public sealed class Animation : Behaviour {
        static Animation() {
            EngineLoop.AfterUpdate += () => {
                foreach (var animation in Object.FindObjectsOfType<Animation>())
                    if (animation != null && animation.enabled && animation.gameObject.activeInHierarchy) animation.Advance(Time.deltaTime);
            };
        }

        readonly List<string> names = new List<string>();
        readonly List<AnimationClip> clips = new List<AnimationClip>();
        [System.NonSerialized] AnimationClip playing;
        [System.NonSerialized] float time;

        public AnimationClip clip { get; set; }
        public bool playAutomatically { get; set; } = true;
        public WrapMode wrapMode { get; set; }
        public AnimationCullingType cullingType { get; set; }
        public bool isPlaying => playing != null;

        public void AddClip(AnimationClip clip, string newName) {
            int i = names.IndexOf(newName);
            if (i >= 0) clips[i] = clip;
            else { names.Add(newName); clips.Add(clip); }
        }

        public AnimationClip GetClip(string name) {
            int i = names.IndexOf(name);
            return i >= 0 ? clips[i] : null;
        }

        public int GetClipCount() => names.Count;

        /// <summary>Plays the default clip.</summary>
        public bool Play() => Play(PlayMode.StopSameLayer);

        public bool Play(PlayMode mode) {
            if (clip == null) return false;
            Start(clip);
            return true;
        }

        public bool Play(string animation) => Play(animation, PlayMode.StopSameLayer);

        public bool Play(string animation, PlayMode mode) {
            var named = GetClip(animation) ?? (clip != null && clip.name == animation ? clip : null);
            if (named == null) return false;
            Start(named);
            return true;
        }

        public void Stop() {
            playing = null;
            time = 0f;
        }

        public bool IsPlaying(string name) => playing != null && (GetClip(name) == playing || playing.name == name);

        void Start(AnimationClip clip) {
            playing = clip;
            time = 0f;
        }

        void Advance(float deltaTime) {
            var current = playing;
            if (current == null) return;
            float prev = time;
            time += deltaTime;
            // Only WrapMode.Loop counts as looping here. PingPong and ClampForever, which keep the
            // state playing past the end in Unity, stop at the clip's length here, like Once.
            bool loop = current.isLooping || current.wrapMode == WrapMode.Loop || wrapMode == WrapMode.Loop;
            current.FireEventsBetween(gameObject, prev, time, loop);
            // Only the clock and the clip's events advance: no curve is sampled, so animated
            // properties keep their values, unlike Unity.
            if (!loop && time >= current.length && playing == current) Stop();
        }
    }
}
