/*
 * Keeps string values per component instance in a dictionary, with long and double accessors
 * stored and read as text. The events are static, so their subscribers hear from every instance,
 * while each instance has its own store.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Gardaro.NativePlugins
{
    /// <summary>
    /// Cloud key-value store. Values are kept in memory; Initialise and Synchronise report success
    /// through the static events.
    /// </summary>
    public class CloudServices : MonoBehaviour
    {
        /// <summary>
        /// Raised by Initialise with true on every call; with no subscribers the call does nothing.
        /// </summary>
        public static event Action<bool> KeyValueStoreDidInitialiseEvent;
        public static event Action<bool> KeyValueStoreDidSynchroniseEvent;
        public static event Action<eCloudDataStoreValueChangeReason, string[]> KeyValueStoreDidChangeExternallyEvent;

        /// <summary>
        /// Null keys throw ArgumentNullException in the get, set and remove calls.
        /// </summary>
        private readonly Dictionary<string, string> store = new Dictionary<string, string>();

        public void Initialise()
        {
            KeyValueStoreDidInitialiseEvent?.Invoke(true);
        }

        public void Synchronise()
        {
            KeyValueStoreDidSynchroniseEvent?.Invoke(true);
        }

        public string GetString(string key)
        {
            // A missing key leaves value null, so callers get null rather than an exception.
            store.TryGetValue(key, out string value);
            return value;
        }

        public void SetString(string key, string value)
        {
            store[key] = value;
        }

        public long GetLong(string key)
        {
            // A missing key gives null, TryParse fails and 0 is returned; text such as "abc" also
            // yields 0.
            long.TryParse(GetString(key), out long value);
            return value;
        }

        public void SetLong(string key, long value)
        {
            store[key] = value.ToString();
        }

        public double GetDouble(string key)
        {
            // Parsing uses the invariant culture, so "1.5" reads as 1.5 whatever the device
            // locale; missing or bad text gives 0.
            double.TryParse(GetString(key), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out double value);
            return value;
        }

        public void RemoveKey(string key)
        {
            // Removing an absent key does nothing.
            store.Remove(key);
        }

        public void RemoveAllKeys()
        {
            store.Clear();
        }

        public void Dump()
        {
            foreach (var pair in store)
            {
                Debug.Log(pair.Key + " = " + pair.Value);
            }
        }
    }
}
