// Stand-in for the Unity engine (headless): the frame loop (a stand-in name) and Time.
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>The engine's player loop, driven by the host and tests one frame at a time.</summary>
    public static class EngineLoop
    {
        /// <summary>After MonoBehaviour.FixedUpdate (physics, triggers).</summary>
        public static event Action FixedStep;
        /// <summary>After Update and coroutines (animators, tweens, FSMs).</summary>
        public static event Action AfterUpdate;
        public static event Action AfterLateUpdate;

        static readonly List<(Object obj, float time)> destroyQueue = new List<(Object, float)>();

        internal static void QueueDestroy(Object obj, float delay) => destroyQueue.Add((obj, Time.time + delay));

        /// <summary>One frame: time, scene loads, Start, FixedUpdate, Update, coroutines, LateUpdate, end of frame, destroys.</summary>
        public static void Step(float deltaTime)
        {
            Time.Advance(deltaTime);
            SceneManager.ProcessPending();
            RunStarts();
            // This runs one FixedUpdate pass per frame whatever deltaTime is, while Unity runs as
            // many fixed steps as fixedDeltaTime fits into the elapsed time, possibly none.
            if (Time.timeScale > 0f) {
                Time.inFixedTimeStep = true;
                CallAll("FixedUpdate");
                Raise(FixedStep);
                Time.inFixedTimeStep = false;
            }
            CallAll("Update");
            CoroutineRunner.Run(false);
            Raise(AfterUpdate);
            CallAll("LateUpdate");
            Raise(AfterLateUpdate);
            CoroutineRunner.Run(true);
            ProcessDestroyQueue();
            Input.EndFrame();
        }

        static void RunStarts()
        {
            for (int pass = 0; pass < 16; pass++) {
                bool any = false;
                foreach (MonoBehaviour mb in Lifecycle.Live.ToArray()) {
                    if (mb.started || !mb.running || mb.destroyed) continue;
                    mb.started = true;
                    any = true;
                    Messages.Call(mb, "Start");
                }
                if (!any) return;
            }
        }

        static void CallAll(string message)
        {
            foreach (MonoBehaviour mb in Lifecycle.Live.ToArray()) {
                if (!mb.started || !mb.running || mb.destroyed) continue;
                var m = Messages.Find(mb.GetType(), message);
                if (m != null) Messages.Invoke(mb, m, null);
            }
        }

        static void Raise(Action handlers)
        {
            if (handlers == null) return;
            foreach (Action a in handlers.GetInvocationList()) {
                try { a(); } catch (Exception e) { Debug.LogException(e); }
            }
        }

        static void ProcessDestroyQueue()
        {
            var due = destroyQueue.FindAll(d => d.time <= Time.time);
            destroyQueue.RemoveAll(d => d.time <= Time.time);
            foreach (var d in due) Object.DestroyNow(d.obj);
        }

        /// <summary>Application.Quit: OnApplicationQuit on every script, then the quitting event.</summary>
        internal static void Quit()
        {
            foreach (MonoBehaviour mb in Lifecycle.Live.ToArray()) {
                if (!mb.destroyed) Messages.Call(mb, "OnApplicationQuit");
            }
        }
    }

    public class Time
    {
        static float m_DeltaTime;

        internal static bool inFixedTimeStep;

        internal static void Advance(float dt)
        {
            frameCount++;
            unscaledDeltaTime = dt;
            unscaledTime += dt;
            realtimeSinceStartup += dt;
            m_DeltaTime = dt * timeScale;
            time += m_DeltaTime;
        }

        /// <summary>Scaled; during FixedUpdate it is fixedDeltaTime.</summary>
        public static float deltaTime => inFixedTimeStep ? fixedDeltaTime : m_DeltaTime;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float time { get; private set; }
        public static float timeScale { get; set; } = 1f;
        public static float unscaledDeltaTime { get; private set; }
        public static float unscaledTime { get; private set; }
        /// <summary>The sum of the frames' unscaled times, so runs repeat.</summary>
        public static float realtimeSinceStartup { get; private set; }
        public static int frameCount { get; private set; }
    }
}
