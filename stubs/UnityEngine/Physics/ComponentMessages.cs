// Stand-in for the Unity engine (headless): engine messages (physics contacts, animation events) sent by name to MonoBehaviours.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
    internal static class ComponentMessages {
        static readonly Dictionary<(Type, string), MethodInfo> cache = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>
        /// Calls every MonoBehaviour of go that has a method of this name: with no argument, or with the
        /// first of args that its one parameter takes.
        /// </summary>
        public static void Send(GameObject go, string name, params object[] args) {
            if (go == null) return;
            foreach (var behaviour in go.GetComponents<MonoBehaviour>()) {
                if (behaviour == null) continue;
                var method = Find(behaviour.GetType(), name);
                if (method == null) continue;
                var parameters = method.GetParameters();
                object[] call = null;
                if (parameters.Length == 1) {
                    var type = parameters[0].ParameterType;
                    call = new object[] { type.IsValueType ? Activator.CreateInstance(type) : null };
                    foreach (var arg in args)
                        if (arg != null && type.IsInstanceOfType(arg)) { call[0] = arg; break; }
                }
                try {
                    method.Invoke(behaviour, call);
                } catch (TargetInvocationException e) {
                    // As in Unity, an exception in one receiver is logged and the others still run.
                    Debug.LogException(e.InnerException ?? e);
                }
            }
        }

        static MethodInfo Find(Type type, string name) {
            if (cache.TryGetValue((type, name), out var found)) return found;
            for (var t = type; t != null && found == null; t = t.BaseType) {
                foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
                    if (m.Name == name && m.GetParameters().Length <= 1) { found = m; break; }
                }
            }
            cache[(type, name)] = found;
            return found;
        }
    }
}
