// Stand-in for Sigtrap.Relays: typed event relays with persistent and one-time listeners.
using System;
using System.Collections.Generic;

namespace Sigtrap.Relays
{
    /// <summary>Shared listener bookkeeping of the relays; listeners run last-added first.</summary>
    public abstract class RelayBase<TDelegate> where TDelegate : class
    {
        private readonly List<TDelegate> listeners = new List<TDelegate>();
        private readonly List<bool> once = new List<bool>();

        public bool Contains(TDelegate listener)
        {
            return listeners.Contains(listener);
        }

        public bool AddListener(TDelegate listener, bool cleanUpOnDispatch = false)
        {
            return Add(listener, cleanUpOnDispatch);
        }

        public bool AddOnce(TDelegate listener, bool allowDuplicates = false)
        {
            return Add(listener, true, allowDuplicates);
        }

        public bool RemoveListener(TDelegate listener)
        {
            int i = listeners.IndexOf(listener);
            if (i < 0) return false;
            listeners.RemoveAt(i);
            once.RemoveAt(i);
            return true;
        }

        /// <summary>clearPersistents/clearOnces pick by kind; includeNamed/includeUnnamed pick method listeners and anonymous ones.</summary>
        public void RemoveAll(bool clearPersistents = true, bool clearOnces = true, bool includeNamed = true, bool includeUnnamed = true)
        {
            for (int i = listeners.Count - 1; i >= 0; i--)
            {
                bool named = !((Delegate)(object)listeners[i]).Method.Name.Contains("<");
                if ((once[i] ? clearOnces : clearPersistents) && (named ? includeNamed : includeUnnamed))
                {
                    listeners.RemoveAt(i);
                    once.RemoveAt(i);
                }
            }
        }

        private bool Add(TDelegate listener, bool isOnce, bool allowDuplicates = false)
        {
            if (listener == null) return false;
            if (!allowDuplicates && listeners.Contains(listener)) return false;
            listeners.Add(listener);
            once.Add(isOnce);
            return true;
        }

        /// <summary>Listeners to call for one dispatch, last-added first; one-time listeners are removed.</summary>
        protected TDelegate[] TakeForDispatch()
        {
            var result = new TDelegate[listeners.Count];
            for (int i = 0; i < result.Length; i++) result[i] = listeners[result.Length - 1 - i];
            for (int i = listeners.Count - 1; i >= 0; i--)
            {
                if (once[i])
                {
                    listeners.RemoveAt(i);
                    once.RemoveAt(i);
                }
            }
            return result;
        }
    }

    public class Relay : RelayBase<Action>
    {
        public void Dispatch()
        {
            foreach (var l in TakeForDispatch()) l();
        }
    }

    public class Relay<T> : RelayBase<Action<T>>
    {
        public void Dispatch(T a)
        {
            foreach (var l in TakeForDispatch()) l(a);
        }
    }

    public class Relay<T, U> : RelayBase<Action<T, U>>
    {
        public void Dispatch(T a, U b)
        {
            foreach (var l in TakeForDispatch()) l(a, b);
        }
    }

    public class Relay<T, U, V, W> : RelayBase<Action<T, U, V, W>>
    {
        public void Dispatch(T a, U b, V c, W d)
        {
            foreach (var l in TakeForDispatch()) l(a, b, c, d);
        }
    }
}

namespace Sigtrap { internal static class NamespaceMarker { } }
