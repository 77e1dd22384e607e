// Stand-in for the Unity engine (headless): Instantiate's deep copy and the engine's field rules.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    /// <summary>Which fields the engine serializes (Instantiate, JsonUtility).</summary>
    internal static class SerializedFields
    {
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        static readonly Dictionary<Type, List<FieldInfo>> cache = new Dictionary<Type, List<FieldInfo>>();

        static bool IsStub(Type t) => t.Assembly == typeof(Object).Assembly;

        /// <summary>
        /// Game types: public or [SerializeField] fields of serializable types, not [NonSerialized] nor readonly.
        /// The stand-ins' own types: all their fields but [NonSerialized] ones (they stand for engine-side data).
        /// </summary>
        internal static List<FieldInfo> Of(Type type)
        {
            if (cache.TryGetValue(type, out var list)) return list;
            list = new List<FieldInfo>();
            var chain = new List<Type>();
            for (Type t = type; t != null && t != typeof(object) && t != typeof(Object) && t != typeof(Component)
                 && t != typeof(Transform) && t != typeof(ScriptableObject); t = t.BaseType) {
                chain.Insert(0, t);
            }
            foreach (Type t in chain) {
                bool stub = IsStub(t);
                foreach (FieldInfo f in t.GetFields(Flags)) {
                    if (f.IsNotSerialized || f.IsLiteral || f.IsStatic) continue;
                    if (!stub) {
                        if (f.IsInitOnly) continue;
                        if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) continue;
                        if (!IsSerializable(f.FieldType)) continue;
                    }
                    list.Add(f);
                }
            }
            cache[type] = list;
            return list;
        }

        internal static bool IsSerializable(Type t)
        {
            if (t.IsArray) return t.GetArrayRank() == 1 && IsElement(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsElement(t.GetGenericArguments()[0]);
            return IsElement(t);
        }

        static bool IsElement(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string)) return true;
            if (typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray || t.IsInterface || t.IsAbstract || t.IsGenericTypeDefinition || t.IsPointer) return false;
            if (typeof(Delegate).IsAssignableFrom(t)) return false;
            if (t.Assembly == typeof(object).Assembly) return false;
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return false;
            return (t.Attributes & TypeAttributes.Serializable) != 0;
        }

        internal static bool IsList(Type t) => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);

        internal static object New(Type t)
        {
            try {
                return Activator.CreateInstance(t, true);
            } catch (MissingMethodException) {
                return RuntimeHelpers.GetUninitializedObject(t);
            }
        }
    }

    /// <summary>Instantiate: clones a hierarchy, remapping references to objects inside it.</summary>
    internal static class Cloner
    {
        internal static Object Clone(Object original, Transform parent, bool worldPositionStays,
            Vector3? position = null, Quaternion? rotation = null)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            switch (original) {
                case GameObject go:
                    return CloneHierarchy(go, parent, worldPositionStays, position, rotation, map);
                case Component c:
                    CloneHierarchy(c.gameObject, parent, worldPositionStays, position, rotation, map);
                    return map[c];
                case ScriptableObject so: {
                    ScriptableObject clone = ScriptableObject.CreateRaw(so.GetType());
                    clone.name = so.name + "(Clone)";
                    map[so] = clone;
                    CopyFields(so, clone, map);
                    clone.Wake();
                    return clone;
                }
                default: {
                    var clone = (Object)SerializedFields.New(original.GetType());
                    clone.name = original.name + "(Clone)";
                    map[original] = clone;
                    CopyFields(original, clone, map);
                    return clone;
                }
            }
        }

        static GameObject CloneHierarchy(GameObject original, Transform parent, bool worldPositionStays,
            Vector3? position, Quaternion? rotation, Dictionary<Object, Object> map)
        {
            GameObject root = Shell(original, map);
            foreach (var pair in map) {
                if (pair.Key is Component src) {
                    if (src is Transform t) ((Transform)pair.Value).CopyLocal(t);
                    CopyFields(src, pair.Value, map);
                }
            }
            root.name = original.name + "(Clone)";
            Transform rt = root.transform, ot = original.transform;
            if (parent != null) {
                parent.AttachChildRaw(rt);
                root.MoveToScene(parent.root.gameObject.sceneHandle);
                if (worldPositionStays) {
                    rt.position = ot.position;
                    rt.rotation = ot.rotation;
                }
            } else {
                rt.localPosition = ot.position;
                rt.localRotation = ot.rotation;
                root.MoveToScene(SceneManagement.SceneManager.ActiveHandle);
            }
            if (position.HasValue) rt.position = position.Value;
            if (rotation.HasValue) rt.rotation = rotation.Value;
            if (root.activeInHierarchy) Lifecycle.HierarchyActivationChanged(root, true);
            return root;
        }

        /// <summary>The objects and components, with no field copied and no message sent.</summary>
        static GameObject Shell(GameObject original, Dictionary<Object, Object> map)
        {
            var clone = new GameObject(original.name, null, false);
            clone.SetActiveRaw(original.activeSelf);
            clone.layer = original.layer;
            clone.tag = original.tag;
            map[original] = clone;
            foreach (Component c in original.components) {
                if (c is Transform t) {
                    if (t.GetType() != typeof(Transform)) clone.AddClonedComponent((Transform)SerializedFields.New(t.GetType()));
                    map[t] = clone.transform;
                } else {
                    var cc = (Component)SerializedFields.New(c.GetType());
                    clone.AddClonedComponent(cc);
                    map[c] = cc;
                }
            }
            foreach (Transform child in original.transform.children) {
                GameObject childClone = Shell(child.gameObject, map);
                clone.transform.AttachChildRaw(childClone.transform);
            }
            return clone;
        }

        static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in SerializedFields.Of(src.GetType())) {
                object value = f.GetValue(src);
                f.SetValue(dst, CopyValue(value, f.GetValue(dst), map, 0));
            }
        }

        /// <summary>
        /// Engine objects are remapped into the clone; lists, arrays and [Serializable] data are copied;
        /// anything else (delegates, the stand-ins' runtime state) keeps the clone's own value when it has one.
        /// </summary>
        static object CopyValue(object value, object own, Dictionary<Object, Object> map, int depth)
        {
            // A null stays null in the clone. Unity's serializer has no null for custom
            // [Serializable] classes, lists or arrays, so there the clone gets a new default
            // instance or an empty collection instead.
            if (value == null) return null;
            if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
            Type t = value.GetType();
            if (t.IsPrimitive || t.IsEnum || value is string) return value;
            if (depth > 10) return own;
            if (value is Array array) {
                if (array.Rank != 1) return value;
                var copy = Array.CreateInstance(t.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), null, map, depth + 1), i);
                return copy;
            }
            if (SerializedFields.IsList(t)) {
                var list = (IList)SerializedFields.New(t);
                foreach (object item in (IList)value) list.Add(CopyValue(item, null, map, depth + 1));
                return list;
            }
            if (value is Delegate) return own;
            if ((t.Attributes & TypeAttributes.Serializable) != 0 && t.Assembly != typeof(object).Assembly) {
                if (t.IsValueType && t.Assembly == typeof(Object).Assembly) return value;
                object copy = t.IsValueType ? value : SerializedFields.New(t);
                foreach (FieldInfo f in SerializedFields.Of(t)) {
                    f.SetValue(copy, CopyValue(f.GetValue(value), f.GetValue(copy), map, depth + 1));
                }
                return copy;
            }
            if (t.IsValueType) return value;
            return own ?? value;
        }
    }
}
