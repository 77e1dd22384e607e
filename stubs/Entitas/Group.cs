// Stand-in for the Entitas ECS framework: groups (the live set of entities a matcher accepts).
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Entitas {

    public delegate void GroupChanged<TEntity>(IGroup<TEntity> group, TEntity entity, int index, IComponent component) where TEntity : class, IEntity;

    public delegate void GroupUpdated<TEntity>(IGroup<TEntity> group, TEntity entity, int index, IComponent previousComponent, IComponent newComponent) where TEntity : class, IEntity;

    public interface IGroup {
        int count { get; }
    }

    public interface IGroup<TEntity> : IGroup, IEnumerable<TEntity> where TEntity : class, IEntity {
        event GroupChanged<TEntity> OnEntityAdded;
        event GroupChanged<TEntity> OnEntityRemoved;
        event GroupUpdated<TEntity> OnEntityUpdated;

        IMatcher<TEntity> matcher { get; }
        TEntity[] GetEntities();
        List<TEntity> GetEntities(List<TEntity> buffer);
        TEntity GetSingleEntity();
    }

    /// <summary>
    /// Kept up to date by its context. Enumerating it walks the live set: changing the group's
    /// members inside such a loop throws, as with any HashSet; GetEntities(buffer) copies first.
    /// </summary>
    public class Group<TEntity> : IGroup<TEntity> where TEntity : class, IEntity {
        public event GroupChanged<TEntity> OnEntityAdded;
        public event GroupChanged<TEntity> OnEntityRemoved;
        public event GroupUpdated<TEntity> OnEntityUpdated;

        readonly HashSet<TEntity> _entities = new HashSet<TEntity>();
        TEntity[] _entitiesCache;

        public Group(IMatcher<TEntity> matcher) {
            this.matcher = matcher;
        }

        public IMatcher<TEntity> matcher { get; private set; }

        public int count {
            get { return _entities.Count; }
        }

        /// <summary>Adds or drops the entity without events (used while the group is being filled).</summary>
        internal void HandleEntitySilently(TEntity entity) {
            if (matcher.Matches(entity)) {
                add(entity);
            } else {
                remove(entity);
            }
        }

        /// <summary>Updates membership and returns the event to fire for the change, or null.</summary>
        internal GroupChanged<TEntity> HandleEntity(TEntity entity) {
            if (matcher.Matches(entity)) {
                return add(entity) ? OnEntityAdded : null;
            }
            return remove(entity) ? OnEntityRemoved : null;
        }

        /// <summary>A replaced component: removed (old), added (new) and updated, for a member.</summary>
        internal void UpdateEntity(TEntity entity, int index, IComponent previousComponent, IComponent newComponent) {
            if (_entities.Contains(entity)) {
                OnEntityRemoved?.Invoke(this, entity, index, previousComponent);
                OnEntityAdded?.Invoke(this, entity, index, newComponent);
                OnEntityUpdated?.Invoke(this, entity, index, previousComponent, newComponent);
            }
        }

        bool add(TEntity entity) {
            var added = entity.isEnabled && _entities.Add(entity);
            if (added) {
                _entitiesCache = null;
            }
            return added;
        }

        bool remove(TEntity entity) {
            var removed = _entities.Remove(entity);
            if (removed) {
                _entitiesCache = null;
            }
            return removed;
        }

        public TEntity[] GetEntities() {
            return _entitiesCache ?? (_entitiesCache = _entities.ToArray());
        }

        public List<TEntity> GetEntities(List<TEntity> buffer) {
            buffer.Clear();
            buffer.AddRange(_entities);
            return buffer;
        }

        /// <summary>Null for an empty group; throws when there is more than one entity.</summary>
        public TEntity GetSingleEntity() {
            if (_entities.Count == 0) {
                return null;
            }
            if (_entities.Count > 1) {
                throw new EntitasException("Cannot get the single entity from " + this + "!\nGroup contains " + _entities.Count + " entities: " + string.Join(", ", _entities),
                    "Make sure a group will never have more than one entity.");
            }
            return _entities.First();
        }

        public HashSet<TEntity>.Enumerator GetEnumerator() {
            return _entities.GetEnumerator();
        }

        IEnumerator<TEntity> IEnumerable<TEntity>.GetEnumerator() {
            return _entities.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator() {
            return _entities.GetEnumerator();
        }

        public override string ToString() {
            return "Group(" + matcher + ")";
        }
    }
}
