// Stand-in for the Unity engine (headless): audio sources that "play" silently for their clip's length, clips, listener and mixers.
using System.Collections.Generic;

namespace UnityEngine {
    public sealed class AudioClip : Object {
        AudioClip() { }

        /// <summary>Seconds.</summary>
        public float length { get; private set; }
        public int frequency { get; private set; } = 44100;
        public int channels { get; private set; } = 1;
        public int samples => (int)(length * frequency);

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, channels = channels, frequency = frequency, length = frequency > 0 ? (float)lengthSamples / frequency : 0f };
    }

    public sealed class AudioListener : Behaviour {
        public static float volume { get; set; } = 1f;
        public static bool pause { get; set; }
    }

    /// <summary>Plays nothing: a played clip only keeps isPlaying true for its length (in unscaled time, times pitch).</summary>
    public sealed class AudioSource : Behaviour {
        static AudioSource() {
            EngineLoop.AfterUpdate += () => {
                foreach (var source in Object.FindObjectsOfType<AudioSource>())
                    if (source != null) source.Advance(Time.unscaledDeltaTime);
            };
        }

        [System.NonSerialized] bool playing;
        [System.NonSerialized] bool paused;
        [System.NonSerialized] float oneShotLeft;

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public bool mute { get; set; }
        public bool playOnAwake { get; set; } = true;
        public float spatialBlend { get; set; }
        public int priority { get; set; } = 128;
        [field: System.NonSerialized] public float time { get; set; }
        public Audio.AudioMixerGroup outputAudioMixerGroup { get; set; }
        public bool isPlaying => (playing && !paused) || oneShotLeft > 0f;

        public void Play() {
            if (clip == null) return;
            playing = true;
            paused = false;
            time = 0f;
        }

        /// <summary>
        /// The delay is ignored and the clip starts at once, unlike Unity, which starts it after
        /// delay seconds.
        /// </summary>
        public void PlayDelayed(float delay) => Play();
        public void Stop() { playing = false; paused = false; time = 0f; oneShotLeft = 0f; }
        public void Pause() => paused = playing;
        public void UnPause() => paused = false;

        public void PlayOneShot(AudioClip clip) => PlayOneShot(clip, 1f);

        public void PlayOneShot(AudioClip clip, float volumeScale) {
            if (clip != null) oneShotLeft = Mathf.Max(oneShotLeft, clip.length);
        }

        /// <summary>
        /// Does nothing here; Unity makes a temporary object with a source that plays the clip and
        /// is then destroyed.
        /// </summary>
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }

        void Advance(float deltaTime) {
            if (!enabled || !gameObject.activeInHierarchy || AudioListener.pause) return;
            float step = deltaTime * Mathf.Abs(pitch);
            if (oneShotLeft > 0f) oneShotLeft = Mathf.Max(0f, oneShotLeft - step);
            if (!playing || paused) return;
            time += step;
            float length = clip != null ? clip.length : 0f;
            if (time < length) return;
            if (loop && length > 0f) time %= length;
            else { playing = false; time = 0f; }
        }
    }
}

namespace UnityEngine.Audio {
    public class AudioMixer : Object {
        readonly Dictionary<string, float> parameters = new Dictionary<string, float>();

        /// <summary>
        /// Any name is accepted and stored, unlike Unity, which returns false for a parameter the
        /// mixer does not expose.
        /// </summary>
        public bool SetFloat(string name, float value) { parameters[name] = value; return true; }
        public bool GetFloat(string name, out float value) => parameters.TryGetValue(name, out value);
    }

    public class AudioMixerGroup : Object {
        public AudioMixer audioMixer { get; internal set; }
    }
}
