// Stand-in for the Unity engine (headless): Component, Behaviour, MonoBehaviour and their messages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Component : Object
    {
        GameObject m_GameObject;

        internal void Attach(GameObject go) { m_GameObject = go; }

        /// <summary>
        /// After DestroyComponent this stub still returns the GameObject the component was attached
        /// to, because nothing clears the field. Unity instead throws MissingReferenceException
        /// when a destroyed component's gameObject is read.
        /// </summary>
        public GameObject gameObject => m_GameObject;

        public Transform transform => m_GameObject?.transform;

        public string tag { get => m_GameObject.tag; set => m_GameObject.tag = value; }

        public bool CompareTag(string tag) => m_GameObject.CompareTag(tag);

        public T GetComponent<T>() => m_GameObject.GetComponent<T>();
        public Component GetComponent(Type type) => m_GameObject.GetComponent(type);
        public bool TryGetComponent<T>(out T component) => m_GameObject.TryGetComponent(out component);
        public T[] GetComponents<T>() => m_GameObject.GetComponents<T>();
        public void GetComponents<T>(List<T> results) => m_GameObject.GetComponents(results);
        public T GetComponentInChildren<T>() => m_GameObject.GetComponentInChildren<T>(false);
        public T GetComponentInChildren<T>(bool includeInactive) => m_GameObject.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>() => m_GameObject.GetComponentsInChildren<T>(false);
        public T[] GetComponentsInChildren<T>(bool includeInactive) => m_GameObject.GetComponentsInChildren<T>(includeInactive);
        public void GetComponentsInChildren<T>(bool includeInactive, List<T> results) => m_GameObject.GetComponentsInChildren(includeInactive, results);
        public T GetComponentInParent<T>() => m_GameObject.GetComponentInParent<T>();
        public T[] GetComponentsInParent<T>(bool includeInactive = false) => m_GameObject.GetComponentsInParent<T>(includeInactive);

        public void SendMessage(string methodName) => m_GameObject.SendMessage(methodName);
        public void SendMessage(string methodName, object value) => m_GameObject.SendMessage(methodName, value);
        public void SendMessage(string methodName, object value, SendMessageOptions options) => m_GameObject.SendMessage(methodName, value, options);

        internal void DestroyComponent()
        {
            if (destroyed) return;
            Lifecycle.Destroyed(this);
            m_GameObject?.components.Remove(this);
            destroyed = true;
        }
    }

    public class Behaviour : Component
    {
        bool m_Enabled = true;

        /// <summary>On a MonoBehaviour of an active object, toggling calls OnEnable/OnDisable.</summary>
        public bool enabled {
            get => m_Enabled;
            set {
                if (m_Enabled == value) return;
                m_Enabled = value;
                Lifecycle.EnabledChanged(this);
            }
        }

        public bool isActiveAndEnabled => m_Enabled && gameObject != null && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken;
        [NonSerialized] internal bool started;
        /// <summary>OnEnable has run and OnDisable has not since.</summary>
        [NonSerialized] internal bool running;
        [NonSerialized] internal List<Coroutine> coroutines = new List<Coroutine>();

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (!gameObject.activeInHierarchy) {
                Debug.LogError($"Coroutine couldn't be started because the the game object '{name}' is inactive!");
                return null;
            }
            return CoroutineRunner.Start(this, routine, null);
        }

        public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);

        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo m = Messages.FindWithArg(GetType(), methodName, value != null);
            if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType)) {
                Debug.LogError($"Coroutine '{methodName}' couldn't be started!");
                return null;
            }
            if (!gameObject.activeInHierarchy) {
                Debug.LogError($"Coroutine couldn't be started because the the game object '{name}' is inactive!");
                return null;
            }
            var routine = (IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
            return CoroutineRunner.Start(this, routine, methodName);
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null) CoroutineRunner.Stop(routine);
        }

        public void StopCoroutine(IEnumerator routine)
        {
            foreach (Coroutine co in coroutines.ToArray()) {
                if (co.routine == routine) CoroutineRunner.Stop(co);
            }
        }

        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine co in coroutines.ToArray()) {
                if (co.methodName == methodName) CoroutineRunner.Stop(co);
            }
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine co in coroutines.ToArray()) CoroutineRunner.Stop(co);
        }

        /// <summary>Calls the named method after <paramref name="time"/> seconds of scaled time.</summary>
        public void Invoke(string methodName, float time) => CoroutineRunner.AddInvoke(this, methodName, time);

        public void CancelInvoke() => CoroutineRunner.CancelInvoke(this, null);

        public void CancelInvoke(string methodName) => CoroutineRunner.CancelInvoke(this, methodName);

        public bool IsInvoking(string methodName) => CoroutineRunner.IsInvoking(this, methodName);

        public static void print(object message) => Debug.Log(message);
    }

    /// <summary>Awake/OnEnable/OnDisable/OnDestroy bookkeeping of MonoBehaviours.</summary>
    internal static class Lifecycle
    {
        /// <summary>Awoken, not destroyed MonoBehaviours in order of Awake.</summary>
        internal static readonly List<MonoBehaviour> Live = new List<MonoBehaviour>();

        /// <summary>The component's object is (now) active in the hierarchy.</summary>
        internal static void Activate(Component c)
        {
            if (!(c is MonoBehaviour mb) || mb.destroyed) return;
            if (!mb.awoken) {
                mb.awoken = true;
                Live.Add(mb);
                Messages.Call(mb, "Awake");
            }
            if (mb.destroyed || !mb.gameObject.activeInHierarchy) return;
            if (mb.enabled && !mb.running) {
                mb.running = true;
                Messages.Call(mb, "OnEnable");
            }
        }

        internal static void Deactivate(Component c)
        {
            if (c is Collider2D collider) Physics2D.Leave(collider);
            if (!(c is MonoBehaviour mb) || !mb.running) return;
            mb.running = false;
            mb.StopAllCoroutines();
            Messages.Call(mb, "OnDisable");
        }

        internal static void HierarchyActivationChanged(GameObject root, bool active)
        {
            foreach (GameObject go in root.transform.Hierarchy()) {
                if (active && !go.activeInHierarchy) continue;
                foreach (Component c in go.components.ToArray()) {
                    if (active) Activate(c);
                    else Deactivate(c);
                }
            }
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (b is Collider2D collider && !collider.enabled) Physics2D.Leave(collider);
            if (!(b is MonoBehaviour mb) || mb.destroyed || mb.gameObject == null || !mb.gameObject.activeInHierarchy) return;
            if (mb.enabled) {
                Activate(mb);
            } else if (mb.running) {
                mb.running = false;
                Messages.Call(mb, "OnDisable");
            }
        }

        internal static void Destroyed(Component c)
        {
            if (c is Collider2D collider) Physics2D.Leave(collider);
            if (!(c is MonoBehaviour mb)) return;
            if (mb.running) {
                mb.running = false;
                Messages.Call(mb, "OnDisable");
            }
            mb.StopAllCoroutines();
            CoroutineRunner.CancelInvoke(mb, null);
            if (mb.awoken) {
                Live.Remove(mb);
                Messages.Call(mb, "OnDestroy");
            }
        }
    }

    /// <summary>Unity messages: methods found by name on the script's class chain, any visibility.</summary>
    internal static class Messages
    {
        static readonly Dictionary<(Type, string), MethodInfo> cache = new Dictionary<(Type, string), MethodInfo>();

        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        static bool IsEngineBase(Type t) =>
            t == null || t == typeof(MonoBehaviour) || t == typeof(ScriptableObject) || t == typeof(Behaviour)
            || t == typeof(Component) || t == typeof(Object) || t == typeof(object);

        internal static MethodInfo Find(Type type, string name)
        {
            if (cache.TryGetValue((type, name), out MethodInfo found)) return found;
            for (Type t = type; !IsEngineBase(t) && found == null; t = t.BaseType) {
                found = t.GetMethod(name, Flags, null, Type.EmptyTypes, null);
            }
            cache[(type, name)] = found;
            return found;
        }

        /// <summary>A method taking no parameter, or one when <paramref name="withArg"/>.</summary>
        internal static MethodInfo FindWithArg(Type type, string name, bool withArg)
        {
            for (Type t = type; !IsEngineBase(t); t = t.BaseType) {
                foreach (MethodInfo m in t.GetMethods(Flags)) {
                    if (m.Name != name) continue;
                    int n = m.GetParameters().Length;
                    if (n == 0 || (n == 1 && withArg)) return m;
                }
            }
            return null;
        }

        internal static bool Has(Object target, string name) => Find(target.GetType(), name) != null;

        internal static void Call(Object target, string name)
        {
            MethodInfo m = Find(target.GetType(), name);
            if (m == null) return;
            object result = Invoke(target, m, null);
            if (result is IEnumerator routine && target is MonoBehaviour mb && mb.gameObject.activeInHierarchy)
                CoroutineRunner.Start(mb, routine, null);
        }

        /// <summary>SendMessage: calls a method with no parameter or one parameter.</summary>
        internal static bool Send(MonoBehaviour target, string name, object arg)
        {
            for (Type t = target.GetType(); !IsEngineBase(t); t = t.BaseType) {
                foreach (MethodInfo m in t.GetMethods(Flags)) {
                    if (m.Name != name) continue;
                    ParameterInfo[] ps = m.GetParameters();
                    if (ps.Length == 0) { Invoke(target, m, null); return true; }
                    if (ps.Length == 1 && (arg == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(arg))) {
                        Invoke(target, m, new[] { arg });
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>Exceptions are logged and the frame goes on, as in the engine.</summary>
        internal static object Invoke(Object target, MethodInfo m, object[] args)
        {
            try {
                return m.Invoke(target, args);
            } catch (TargetInvocationException e) {
                Debug.LogException(e.InnerException ?? e, target);
                return null;
            }
        }
    }
}
