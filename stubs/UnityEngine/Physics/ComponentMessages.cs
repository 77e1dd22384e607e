// Stand-in for the Unity engine (headless): animation events, sent by name to MonoBehaviours with the argument each one takes.
using System;

namespace UnityEngine {
    internal static class ComponentMessages {
        /// <summary>
        /// Calls every MonoBehaviour of go that has a method of this name: with no argument, or with the
        /// first of args that its one parameter takes.
        /// </summary>
        public static void Send(GameObject go, string name, params object[] args) {
            if (go == null) return;
            foreach (var behaviour in go.GetComponents<MonoBehaviour>()) {
                if (behaviour == null) continue;
                var method = Messages.FindWithArg(behaviour.GetType(), name, true);
                if (method == null) continue;
                var parameters = method.GetParameters();
                object[] call = null;
                if (parameters.Length == 1) {
                    var type = parameters[0].ParameterType;
                    call = new object[] { type.IsValueType ? Activator.CreateInstance(type) : null };
                    foreach (var arg in args)
                        if (arg != null && type.IsInstanceOfType(arg)) { call[0] = arg; break; }
                }
                // As in Unity, an exception in one receiver is logged and the others still run.
                Messages.Invoke(behaviour, method, call);
            }
        }
    }
}
