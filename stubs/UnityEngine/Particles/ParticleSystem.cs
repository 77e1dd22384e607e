// Stand-in for the Unity engine (headless): particle systems that keep their play state and emit nothing.
namespace UnityEngine {
    public enum ParticleSystemStopBehavior { StopEmittingAndClear = 0, StopEmitting = 1 }

    public sealed class ParticleSystem : Component {
        [System.NonSerialized] bool playing;
        [System.NonSerialized] bool paused;
        bool loop = true;
        float duration = 5f;
        float simulationSpeed = 1f;
        bool playOnAwake = true;

        public bool isPlaying => playing && !paused;
        public bool isPaused => paused;
        public bool isStopped => !playing && !paused;
        public bool isEmitting => playing && !paused;
        /// <summary>
        /// Always 0, since nothing is emitted; Unity counts the live particles.
        /// </summary>
        public int particleCount => 0;
        [field: System.NonSerialized] public float time { get; set; }
        public MainModule main => new MainModule(this);

        public void Play() => Play(true);
        /// <summary>
        /// withChildren is ignored; Unity also plays child systems.
        /// </summary>
        public void Play(bool withChildren) { playing = true; paused = false; }
        public void Stop() => Stop(true);
        public void Stop(bool withChildren) => Stop(withChildren, ParticleSystemStopBehavior.StopEmitting);
        /// <summary>
        /// stopBehavior is ignored; Unity's StopEmittingAndClear also removes live particles.
        /// </summary>
        public void Stop(bool withChildren, ParticleSystemStopBehavior stopBehavior) { playing = false; paused = false; time = 0f; }
        public void Pause() => Pause(true);
        public void Pause(bool withChildren) { if (playing) paused = true; }
        public void Clear() => Clear(true);
        /// <summary>
        /// Does nothing, as there are no particles to remove.
        /// </summary>
        public void Clear(bool withChildren) { }

        /// <summary>Fast-forwards the system's clock (and pauses it, as Unity does).</summary>
        public void Simulate(float t) => Simulate(t, true, true);
        public void Simulate(float t, bool withChildren) => Simulate(t, withChildren, true);

        public void Simulate(float t, bool withChildren, bool restart) {
            time = restart ? t : time + t;
            playing = true;
            paused = true;
        }

        public struct MainModule {
            readonly ParticleSystem system;
            internal MainModule(ParticleSystem system) { this.system = system; }
            public bool loop { get => system.loop; set => system.loop = value; }
            public float duration { get => system.duration; set => system.duration = value; }
            public float simulationSpeed { get => system.simulationSpeed; set => system.simulationSpeed = value; }
            public bool playOnAwake { get => system.playOnAwake; set => system.playOnAwake = value; }
        }
    }

    public sealed class ParticleSystemRenderer : Renderer { }
}
