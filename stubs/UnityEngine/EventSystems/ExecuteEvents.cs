// Stand-in for the Unity engine (headless): sends an event to the handlers of a GameObject.
using System;
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    internal static class ExecuteEvents
    {
        /// <summary>Calls every active handler T on the object; true if there was one.</summary>
        internal static bool Execute<T>(GameObject target, Action<T> functor) where T : IEventSystemHandler
        {
            var handlers = GetHandlers<T>(target);
            foreach (var handler in handlers)
                functor(handler);
            return handlers.Count > 0;
        }

        /// <summary>Sends to the object, or to its nearest parent, that handles T; returns it.</summary>
        internal static GameObject ExecuteHierarchy<T>(GameObject root, Action<T> functor) where T : IEventSystemHandler
        {
            for (var t = root != null ? root.transform : null; t != null; t = t.parent)
            {
                if (Execute(t.gameObject, functor))
                    return t.gameObject;
            }
            return null;
        }

        static List<T> GetHandlers<T>(GameObject target) where T : IEventSystemHandler
        {
            var handlers = new List<T>();
            if (target == null || !target.activeInHierarchy)
                return handlers;
            foreach (var component in target.GetComponents<Component>())
            {
                if (!(component is T handler))
                    continue;
                var behaviour = component as Behaviour;
                if (behaviour != null && !behaviour.enabled)
                    continue;
                handlers.Add(handler);
            }
            return handlers;
        }
    }
}
