// Stand-in for the Unity engine (headless): coroutines, yield instructions and Invoke.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string methodName;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object waitingFor;
        internal int yieldFrame;
        internal bool yieldedAtEndOfFrame;
        internal float resumeTime;
        internal bool done;

        internal Coroutine() { }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    /// <summary>
    /// Ready has no case for this class, so the runner treats it like yield return null and resumes
    /// the coroutine after Update on a later frame, while Unity resumes it after the next
    /// FixedUpdate.
    /// </summary>
    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public virtual void Reset() { }
    }

    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        float m_WaitUntilTime = -1f;

        public float waitTime { get; set; }

        public WaitForSecondsRealtime(float time) { waitTime = time; }

        public override bool keepWaiting {
            get {
                if (m_WaitUntilTime < 0f) m_WaitUntilTime = Time.realtimeSinceStartup + waitTime;
                bool wait = Time.realtimeSinceStartup < m_WaitUntilTime;
                if (!wait) Reset();
                return wait;
            }
        }

        public override void Reset() { m_WaitUntilTime = -1f; }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> m_Predicate;
        public WaitUntil(Func<bool> predicate) { m_Predicate = predicate; }
        public override bool keepWaiting => !m_Predicate();
    }

    public sealed class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> m_Predicate;
        public WaitWhile(Func<bool> predicate) { m_Predicate = predicate; }
        public override bool keepWaiting => m_Predicate();
    }

    /// <summary>Scene loads: done on a later frame (see SceneManager).</summary>
    public class AsyncOperation : YieldInstruction
    {
        bool m_IsDone;
        float m_Progress;

        public bool isDone => m_IsDone;
        public float progress => m_Progress;
        public bool allowSceneActivation { get; set; } = true;
        public int priority { get; set; }

        public event Action<AsyncOperation> completed;

        internal void SetProgress(float value) { m_Progress = value; }

        internal void Complete()
        {
            if (m_IsDone) return;
            m_IsDone = true;
            m_Progress = 1f;
            completed?.Invoke(this);
        }
    }

    /// <summary>Runs coroutines at the points of the frame loop, in the engine's order.</summary>
    internal static class CoroutineRunner
    {
        static readonly List<Coroutine> active = new List<Coroutine>();
        static readonly List<(MonoBehaviour owner, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();
        static bool inEndOfFrame;

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            var co = new Coroutine { owner = owner, routine = routine, methodName = methodName };
            co.stack.Push(routine);
            active.Add(co);
            owner.coroutines.Add(co);
            Advance(co);
            return co;
        }

        internal static void Stop(Coroutine co)
        {
            co.done = true;
            active.Remove(co);
            co.owner?.coroutines.Remove(co);
        }

        /// <summary>Runs the coroutine until it yields something to wait for, or ends.</summary>
        static void Advance(Coroutine co)
        {
            while (!co.done) {
                IEnumerator top = co.stack.Peek();
                bool more;
                try {
                    more = top.MoveNext();
                } catch (Exception e) {
                    Debug.LogException(e, co.owner);
                    Stop(co);
                    return;
                }
                if (co.done) return;
                if (!more) {
                    co.stack.Pop();
                    if (co.stack.Count == 0) { Stop(co); return; }
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator nested) {
                    co.stack.Push(nested);
                    continue;
                }
                co.waitingFor = y;
                co.yieldFrame = Time.frameCount;
                co.yieldedAtEndOfFrame = inEndOfFrame;
                if (y is WaitForSeconds w) co.resumeTime = Time.time + w.seconds;
                return;
            }
        }

        static bool Ready(Coroutine co, bool endOfFrame)
        {
            switch (co.waitingFor) {
                case WaitForEndOfFrame _:
                    return endOfFrame && !(co.yieldedAtEndOfFrame && co.yieldFrame == Time.frameCount);
                case WaitForSeconds _:
                    return !endOfFrame && co.yieldFrame < Time.frameCount && Time.time >= co.resumeTime;
                case Coroutine other:
                    return !endOfFrame && other.done;
                case AsyncOperation op:
                    return !endOfFrame && op.isDone;
                default:
                    return !endOfFrame && co.yieldFrame < Time.frameCount;
            }
        }

        /// <summary>One pass: after Update (endOfFrame false) or at the end of the frame.</summary>
        internal static void Run(bool endOfFrame)
        {
            inEndOfFrame = endOfFrame;
            foreach (Coroutine co in active.ToArray()) {
                if (co.done) continue;
                if (!co.owner) { Stop(co); continue; }
                if (!Ready(co, endOfFrame)) continue;
                co.waitingFor = null;
                Advance(co);
            }
            inEndOfFrame = false;
            if (!endOfFrame) RunInvokes();
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float delay) =>
            invokes.Add((owner, method, Time.time + delay));

        internal static void CancelInvoke(MonoBehaviour owner, string method) =>
            invokes.RemoveAll(i => ReferenceEquals(i.owner, owner) && (method == null || i.method == method));

        internal static bool IsInvoking(MonoBehaviour owner, string method) =>
            invokes.Exists(i => ReferenceEquals(i.owner, owner) && i.method == method);

        static void RunInvokes()
        {
            foreach (var inv in invokes.ToArray()) {
                if (Time.time < inv.time) continue;
                invokes.Remove(inv);
                if (!inv.owner) continue;
                var m = Messages.Find(inv.owner.GetType(), inv.method);
                if (m == null) Debug.LogError($"Trying to Invoke method: {inv.owner.GetType().Name}.{inv.method} couldn't be called.");
                else Messages.Invoke(inv.owner, m, null);
            }
        }
    }
}
