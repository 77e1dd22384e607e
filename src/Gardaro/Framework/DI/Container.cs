/*
 * Maps a type plus an optional string id to a single instance. Register creates that instance at
 * once with the implementation's parameterless constructor, and Resolve returns the same object on
 * every call. Resolve and IsRegistered reuse one mutable MappingKey, reset before each lookup,
 * instead of building a new key each time. MappingKey hashes and compares by type and ordinal id.
 * A process-wide container is created lazily on first access to sharedInstance.
 */
using System;
using System.Collections.Generic;

namespace Gardaro.Framework.DI {
  public class Container : IContainer {
    private readonly Dictionary<MappingKey, object> _mappings;
    private MappingKey _cachedKey;

    private static Container _sharedInstance;
    public static Container sharedInstance {
      get {
        if(_sharedInstance == null) {
          _sharedInstance = new Container();
        }
        return _sharedInstance;
      }
    }

    public Container() {
      _mappings = new Dictionary<MappingKey, object>();

      _cachedKey = new MappingKey(null, null);
    }

		public void Register<TFrom, TTo>(string id = null) where TTo : TFrom {
      Type fromType = typeof(TFrom);
      Type toType = typeof(TTo);

      // Repeats at runtime the TTo : TFrom check that the generic constraint already enforces.
      if (!fromType.IsAssignableFrom(toType)) {
        throw new System.InvalidOperationException(
            string.Format("Could not register the instance: '{0}' is not assignable from '{1}'",
                fromType.FullName, toType.FullName)
            );
      }

      var key = new MappingKey(fromType, id);
      // Needs a public parameterless constructor on TTo; Activator throws otherwise.
      var instance = Activator.CreateInstance(toType);
      // Dictionary.Add throws ArgumentException when the same type and id are registered twice.
      _mappings.Add(key, instance);
		}

    public T Resolve<T>(string id = null) {
      // The cached key is used only for lookups and is never stored, since Register adds its own
      // new key.
      _cachedKey.Set(typeof(T), id);

      object instance;
      if(_mappings.TryGetValue(_cachedKey, out instance)) return (T)instance;

      throw new System.InvalidOperationException(
          string.Format("Could not find mapping for {0}", typeof(T).FullName));
    }

    public bool IsRegistered<T>(string id = null) {
      _cachedKey.Set(typeof(T), id);
      return _mappings.ContainsKey(_cachedKey);
    }
  }

  sealed class MappingKey {
    Type _type;
    string _id;

    public MappingKey(Type type, string id = null) {
      _type = type;
      _id = id;
    }

    public void Set(Type type, string id) {
      _type = type;
      _id = id;
    }

    public override int GetHashCode() {
      unchecked {
        int hash = GetType().GetHashCode();
        const int PRIMER = 397;
        hash = (hash * PRIMER) + _type.GetHashCode();
        // Null and empty ids hash alike, but Equals still tells them apart.
        hash = (hash * PRIMER) + (string.IsNullOrEmpty(_id) ? 0 : _id.GetHashCode());
        return hash;
      }
    }

    public override bool Equals(object obj) {
      if(obj == null) return false;

      MappingKey rhs = obj as MappingKey;
      if(ReferenceEquals(this, rhs)) return true;
      if(rhs == null) return false;

      return _type.Equals(rhs._type)
          && string.Equals(_id, rhs._id, StringComparison.Ordinal);
    }
  }
}
