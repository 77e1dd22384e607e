// Stand-in for DOTween (DG.Tweening): tween engine driven by the Unity stand-in's frame loop.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);
    public delegate float EaseFunction(float time, float duration, float overshootOrAmplitude, float period);

    /// <summary>
    /// These enums have fewer members than the library's; for example, LoopType lacks Incremental
    /// and UpdateType lacks Manual.
    /// </summary>
    public enum LoopType { Restart, Yoyo }
    public enum RotateMode { Fast }
    public enum PathType { Linear }
    public enum PathMode { Ignore, TopDown2D }
    public enum UpdateType { Normal, Late, Fixed }

    /// <summary>Static entry: creates tweens and sequences, kills by target, and advances every running tween each frame.</summary>
    public static class DOTween
    {
        private static readonly List<Tween> tweens = new List<Tween>();
        private static bool hooked;

        public static Sequence Sequence()
        {
            var s = new Sequence();
            Add(s);
            return s;
        }

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return Make(() => getter(), v => setter(v), endValue, duration, Lerp.Float, null);
        }

        public static Tweener To(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration)
        {
            return Make(() => getter(), v => setter(v), endValue, duration, Lerp.Color, null);
        }

        public static Tweener To(DOSetter<float> setter, float startValue, float endValue, float duration)
        {
            return Make(() => startValue, v => setter(v), endValue, duration, Lerp.Float, null);
        }

        /// <summary>Kills the tweens whose target or id is the given object; returns how many.</summary>
        public static int Kill(object targetOrId, bool complete = false)
        {
            // No target kills nothing (not every tween without an id).
            if (targetOrId == null) return 0;
            int n = 0;
            foreach (var t in tweens.ToArray())
            {
                if (t.active && (Equals(t.target, targetOrId) || Equals(t.id, targetOrId)))
                {
                    t.Kill(complete);
                    n++;
                }
            }
            return n;
        }

        internal static Tweener Make<T>(Func<T> getter, Action<T> setter, T endValue, float duration, Func<T, T, float, T> lerp, object target)
        {
            var t = new ValueTweener<T>(getter, setter, endValue, lerp) { duration = duration, target = target };
            Add(t);
            return t;
        }

        internal static void Add(Tween t)
        {
            if (!hooked)
            {
                hooked = true;
                EngineLoop.AfterUpdate += () => Update(UpdateType.Normal);
                EngineLoop.AfterLateUpdate += () => Update(UpdateType.Late);
                EngineLoop.FixedStep += () => Update(UpdateType.Fixed);
            }
            tweens.Add(t);
        }

        internal static void Remove(Tween t)
        {
            tweens.Remove(t);
        }

        private static void Update(UpdateType type)
        {
            foreach (var t in tweens.ToArray())
            {
                if (!t.active || t.updateType != type) continue;
                if (t.target is UnityEngine.Object o && o == null)
                {
                    t.Kill();
                    continue;
                }
                // Unlike the library, this stub has no global DOTween.timeScale multiplying the
                // delta.
                float dt = type == UpdateType.Fixed ? Time.fixedDeltaTime
                    : t.isIndependentUpdate ? Time.unscaledDeltaTime : Time.deltaTime;
                // Like the library's safe mode: a tween whose update throws is logged and killed.
                try
                {
                    t.Advance(dt);
                }
                catch (Exception e)
                {
                    Debug.LogWarning("DOTween: a tween threw and was killed: " + e);
                    t.Kill();
                }
            }
        }
    }

    /// <summary>A running animation: timing, loops, easing and callbacks. Sequence and Tweener fill in what it moves.</summary>
    public abstract class Tween
    {
        internal object target;
        internal object id;
        internal float delay;
        internal float duration;
        internal int loops = 1;
        internal LoopType loopType;
        internal Ease ease = Ease.OutQuad;
        internal EaseFunction customEase;
        internal UpdateType updateType;
        internal bool isIndependentUpdate;
        internal bool autoKill = true;
        internal TweenCallback onStart, onUpdate, onComplete, onKill;
        internal bool active = true;
        internal bool playing = true;
        internal bool started;
        internal bool completed;
        internal float elapsed;
        internal float delayElapsed;
        internal Sequence parent;

        /// <summary>Length after the delay, all loops included (infinite for endless loops).</summary>
        internal float FullDuration
        {
            get { return loops < 0 ? float.PositiveInfinity : duration * loops; }
        }

        /// <summary>Captures start values when the tween first starts.</summary>
        internal abstract void Startup();

        /// <summary>Moves what is tweened to a position (0..duration) inside one loop.</summary>
        internal abstract void ApplyPosition(float position, int loop);

        internal void Advance(float dt)
        {
            if (!active || !playing) return;
            if (delayElapsed < delay)
            {
                delayElapsed += dt;
                if (delayElapsed < delay) return;
                dt = delayElapsed - delay;
                delayElapsed = delay;
            }
            Goto(elapsed + dt);
        }

        /// <summary>Goes to a time after the delay, firing OnStart, OnUpdate and OnComplete as they come.</summary>
        internal void Goto(float time)
        {
            if (!active) return;
            if (!started)
            {
                started = true;
                Startup();
                onStart?.Invoke();
                if (!active) return;
            }
            float full = FullDuration;
            if (time > full) time = full;
            if (time < 0) time = 0;
            elapsed = time;
            if (duration <= 0)
            {
                ApplyPosition(duration, Math.Max(loops, 1) - 1);
            }
            else
            {
                int loop = (int)Math.Floor(time / duration);
                float pos = time - loop * duration;
                if (loops >= 0 && loop >= loops)
                {
                    loop = loops - 1;
                    pos = duration;
                }
                if (loopType == LoopType.Yoyo && loop % 2 == 1) pos = duration - pos;
                ApplyPosition(pos, loop);
            }
            if (!active) return;
            onUpdate?.Invoke();
            if (!active) return;
            if (!completed && time >= full)
            {
                completed = true;
                playing = false;
                onComplete?.Invoke();
                if (autoKill && parent == null && active) Kill();
            }
        }

        /// <summary>Eased fraction (0..1, may overshoot) of a position inside a loop.</summary>
        internal float Evaluate(float position)
        {
            if (duration <= 0) return 1f;
            if (customEase != null) return customEase(position, duration, 1.70158f, 0f);
            return Easing.Evaluate(ease, position / duration);
        }

        internal void CompleteNow()
        {
            if (!active || completed || loops < 0) return;
            delayElapsed = delay;
            Goto(FullDuration);
        }

        public void Kill(bool complete = false)
        {
            if (!active) return;
            if (complete) CompleteNow();
            if (!active) return;
            active = false;
            playing = false;
            if (this is Sequence s) s.KillChildren();
            DOTween.Remove(this);
            onKill?.Invoke();
        }

        internal void Restart()
        {
            if (!active) return;
            delayElapsed = 0;
            completed = false;
            playing = true;
            if (started) Goto(0);
        }
    }

    /// <summary>A tween that moves one value from its start to an end value.</summary>
    public abstract class Tweener : Tween
    {
    }

    internal sealed class ValueTweener<T> : Tweener
    {
        private readonly Func<T> getter;
        private readonly Action<T> setter;
        private readonly Func<T, T, float, T> lerp;
        private readonly T endValue;
        private T startValue;

        internal ValueTweener(Func<T> getter, Action<T> setter, T endValue, Func<T, T, float, T> lerp)
        {
            this.getter = getter;
            this.setter = setter;
            this.endValue = endValue;
            this.lerp = lerp;
        }

        internal override void Startup()
        {
            startValue = getter();
        }

        internal override void ApplyPosition(float position, int loop)
        {
            setter(lerp(startValue, endValue, Evaluate(position)));
        }
    }

    /// <summary>A timeline of tweens and callbacks played as one tween.</summary>
    public sealed class Sequence : Tween
    {
        private sealed class Item
        {
            public float start;
            public Tween tween;
            public TweenCallback callback;
        }

        private readonly List<Item> items = new List<Item>();
        private float lastTweenStart;
        private float lastTime = -1f;
        private int lastLoop;

        internal Sequence()
        {
            ease = Ease.Linear;
        }

        internal void Add(float start, Tween t)
        {
            if (t == null) return;
            DOTween.Remove(t);
            t.parent = this;
            if (t.loops < 0) t.loops = 1;
            items.Add(new Item { start = start, tween = t });
            lastTweenStart = start;
            duration = Math.Max(duration, start + t.delay + t.FullDuration);
        }

        internal void AddInterval(float interval)
        {
            duration += interval;
        }

        internal void AddCallback(float at, TweenCallback callback)
        {
            items.Add(new Item { start = at, callback = callback });
        }

        internal float LastTweenStart
        {
            get { return lastTweenStart; }
        }

        internal override void Startup()
        {
        }

        internal override void ApplyPosition(float position, int loop)
        {
            float time = duration <= 0 ? 0 : Evaluate(position) * duration;
            if (loop != lastLoop)
            {
                lastLoop = loop;
                lastTime = -1f;
            }
            foreach (var item in items.ToArray())
            {
                if (!active) return;
                float local = time - item.start;
                if (item.callback != null)
                {
                    if (item.start > lastTime && item.start <= time) item.callback();
                    continue;
                }
                var t = item.tween;
                if (local < t.delay && !t.started) continue;
                t.Goto(Math.Max(0f, local - t.delay));
            }
            lastTime = time;
        }

        internal void KillChildren()
        {
            foreach (var item in items)
            {
                if (item.tween != null) item.tween.active = false;
            }
        }
    }
}
