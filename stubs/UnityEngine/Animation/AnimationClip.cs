// Stand-in for the Unity engine (headless): animation clips (a length, a loop flag and timed events; no curves).
using System.Collections.Generic;

namespace UnityEngine {
    public class Motion : Object {
        public bool isLooping { get; internal set; }
    }

    public sealed class AnimationClip : Motion {
        AnimationEvent[] clipEvents = new AnimationEvent[0];

        public AnimationClip() { }

        /// <summary>Seconds; set by whoever builds the clip (host or test), as there are no curves.</summary>
        public float length { get; internal set; }
        public float frameRate { get; set; } = 60f;
        public bool legacy { get; set; }
        public WrapMode wrapMode { get; set; }
        public bool empty => length <= 0f;

        public AnimationEvent[] events {
            get => (AnimationEvent[])clipEvents.Clone();
            set => clipEvents = value == null ? new AnimationEvent[0] : (AnimationEvent[])value.Clone();
        }

        public void AddEvent(AnimationEvent evt) {
            var list = new List<AnimationEvent>(clipEvents) { evt };
            clipEvents = list.ToArray();
        }

        /// <summary>Sends the events whose time lies in [from, to) (clip seconds) to the MonoBehaviours of go.</summary>
        internal void FireEvents(GameObject go, float from, float to) {
            foreach (var e in clipEvents) {
                if (e.time < from || e.time >= to || string.IsNullOrEmpty(e.functionName)) continue;
                ComponentMessages.Send(go, e.functionName, e, e.stringParameter, e.intParameter, e.floatParameter, e.objectReferenceParameter);
            }
        }

        /// <summary>Events passed while the clip time went from prev to next, wrapping at length when looping.</summary>
        internal void FireEventsBetween(GameObject go, float prev, float next, bool loop) {
            if (clipEvents.Length == 0 || next <= prev) return;
            if (!loop || length <= 0f) { FireEvents(go, prev, next); return; }
            float a = prev % length, span = next - prev;
            while (span > 0f) {
                float b = Mathf.Min(length, a + span);
                FireEvents(go, a, b);
                span -= b - a;
                a = 0f;
            }
        }
    }

    public sealed class AnimationEvent {
        public string functionName { get; set; }
        public float time { get; set; }
        public int intParameter { get; set; }
        public float floatParameter { get; set; }
        public string stringParameter { get; set; }
        public Object objectReferenceParameter { get; set; }
    }

    public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
}
