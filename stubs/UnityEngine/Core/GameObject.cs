// Stand-in for the Unity engine (headless): GameObject, its components and activation.
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public enum SendMessageOptions
    {
        RequireReceiver = 0,
        DontRequireReceiver = 1,
    }

    public sealed class GameObject : Object
    {
        /// <summary>Every live GameObject (scene objects and prefab assets), in creation order.</summary>
        internal static readonly List<GameObject> All = new List<GameObject>();

        internal readonly List<Component> components = new List<Component>();
        Transform m_Transform;
        bool m_ActiveSelf = true;
        /// <summary>Scene handle of a root object; a prefab asset lives in no scene.</summary>
        internal int sceneHandle;
        internal bool isAsset;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, null, false) { }

        public GameObject(string name, params Type[] components) : this(name, components, false) { }

        internal GameObject(string name, Type[] componentTypes, bool asAsset)
        {
            this.name = name;
            isAsset = asAsset;
            sceneHandle = asAsset ? 0 : SceneManager.ActiveHandle;
            All.Add(this);
            var t = new Transform();
            t.Attach(this);
            m_Transform = t;
            components.Add(t);
            if (componentTypes != null) {
                foreach (Type type in componentTypes) AddComponent(type);
            }
        }

        /// <summary>A prefab asset for the host and tests: not in a scene, never awake, cloned with Instantiate.</summary>
        internal static GameObject CreatePrefab(string name) => new GameObject(name, null, true);

        public Transform transform => m_Transform;

        public GameObject gameObject => this;

        /// <summary>
        /// Any int is stored as the layer in this stub, whereas Unity only accepts layers 0 to 31
        /// and reports an error for others.
        /// </summary>
        public int layer { get; set; }

        /// <summary>
        /// Any string is kept as the tag in this stub, and CompareTag never complains, whereas
        /// Unity throws when the tag is not defined in the project's tag list.
        /// </summary>
        public string tag { get; set; } = "Untagged";

        public bool CompareTag(string tag) => this.tag == tag;

        public Scene scene => new Scene(transform.root.gameObject.sceneHandle);

        public bool activeSelf => m_ActiveSelf;

        internal void SetActiveRaw(bool value) { m_ActiveSelf = value; }

        public bool activeInHierarchy {
            get {
                if (destroyed) return false;
                for (Transform t = transform; t != null; t = t.parent) {
                    if (!t.gameObject.m_ActiveSelf) return false;
                    if (t.parent == null && t.gameObject.isAsset) return false;
                }
                return true;
            }
        }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value || destroyed) return;
            bool before = activeInHierarchy;
            m_ActiveSelf = value;
            bool after = activeInHierarchy;
            if (before != after) Lifecycle.HierarchyActivationChanged(this, after);
        }

        // --- components ---

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type componentType)
        {
            if (typeof(Transform).IsAssignableFrom(componentType)) {
                if (componentType.IsInstanceOfType(m_Transform)) return m_Transform;
                var replacement = (Transform)Activator.CreateInstance(componentType, true);
                replacement.Attach(this);
                replacement.CopyFrom(m_Transform);
                components[components.IndexOf(m_Transform)] = replacement;
                m_Transform.destroyed = true;
                m_Transform = replacement;
                return replacement;
            }
            var c = (Component)Activator.CreateInstance(componentType, true);
            c.Attach(this);
            components.Add(c);
            if (activeInHierarchy) Lifecycle.Activate(c);
            return c;
        }

        internal void AddClonedComponent(Component c)
        {
            c.Attach(this);
            if (c is Transform t) {
                components.Remove(m_Transform);
                m_Transform.destroyed = true;
                m_Transform = t;
                components.Insert(0, t);
            } else {
                components.Add(c);
            }
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

        public Component GetComponent(Type type)
        {
            foreach (Component c in components) {
                if (type.IsInstanceOfType(c)) return c;
            }
            return null;
        }

        public bool TryGetComponent<T>(out T component)
        {
            component = GetComponent<T>();
            return component != null;
        }

        public T[] GetComponents<T>()
        {
            var list = new List<T>();
            GetComponents(list);
            return list.ToArray();
        }

        public void GetComponents<T>(List<T> results)
        {
            results.Clear();
            foreach (Component c in components) {
                if (c is T t) results.Add(t);
            }
        }

        public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            foreach (GameObject go in transform.Hierarchy()) {
                if (!includeInactive && !go.activeInHierarchy) continue;
                foreach (Component c in go.components) {
                    if (c is T t) return t;
                }
            }
            return default;
        }

        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var list = new List<T>();
            GetComponentsInChildren(includeInactive, list);
            return list.ToArray();
        }

        public void GetComponentsInChildren<T>(bool includeInactive, List<T> results)
        {
            results.Clear();
            foreach (GameObject go in transform.Hierarchy()) {
                if (!includeInactive && !go.activeInHierarchy) continue;
                foreach (Component c in go.components) {
                    if (c is T t) results.Add(t);
                }
            }
        }

        public T GetComponentInParent<T>()
        {
            for (Transform p = transform; p != null; p = p.parent) {
                if (!p.gameObject.activeInHierarchy) continue;
                foreach (Component c in p.gameObject.components) {
                    if (c is T t) return t;
                }
            }
            return default;
        }

        public T[] GetComponentsInParent<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            for (Transform p = transform; p != null; p = p.parent) {
                if (!includeInactive && !p.gameObject.activeInHierarchy) continue;
                foreach (Component c in p.gameObject.components) {
                    if (c is T t) list.Add(t);
                }
            }
            return list.ToArray();
        }

        // --- messages ---

        public void SendMessage(string methodName) => SendMessage(methodName, null, SendMessageOptions.RequireReceiver);

        public void SendMessage(string methodName, object value) => SendMessage(methodName, value, SendMessageOptions.RequireReceiver);

        public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            foreach (Component c in components.ToArray()) {
                if (c is MonoBehaviour mb && Messages.Send(mb, methodName, value)) received = true;
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError($"SendMessage {methodName} has no receiver!");
        }

        // --- lookup ---

        /// <summary>An active GameObject by name; a name with '/' is a path from a root.</summary>
        public static GameObject Find(string name)
        {
            if (name.Contains("/")) {
                string[] parts = name.TrimStart('/').Split(new[] { '/' }, 2);
                foreach (GameObject go in All) {
                    if (go.isAsset || go.transform.parent != null || go.name != parts[0] || !go.activeInHierarchy) continue;
                    Transform found = go.transform.Find(parts[1]);
                    if (found != null && found.gameObject.activeInHierarchy) return found.gameObject;
                }
                return null;
            }
            foreach (GameObject go in All) {
                if (go.name == name && go.activeInHierarchy) return go;
            }
            return null;
        }

        // --- scene and destruction ---

        internal void MoveToScene(int handle)
        {
            foreach (GameObject go in transform.Hierarchy()) go.sceneHandle = handle;
        }

        internal void DestroyHierarchy()
        {
            if (destroyed) return;
            bool wasActive = activeInHierarchy;
            if (wasActive) Lifecycle.HierarchyActivationChanged(this, false);
            var parent = transform.parent;
            if (parent != null) parent.RemoveChild(transform);
            foreach (GameObject go in transform.Hierarchy()) {
                foreach (Component c in go.components.ToArray()) Lifecycle.Destroyed(c);
            }
            foreach (GameObject go in transform.Hierarchy()) {
                go.destroyed = true;
                foreach (Component c in go.components) c.destroyed = true;
                All.Remove(go);
            }
        }
    }
}
