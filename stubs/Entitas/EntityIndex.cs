// Stand-in for the Entitas ECS framework: entity indices (look entities up by a component value).
using System;
using System.Collections.Generic;

namespace Entitas {

    public interface IEntityIndex {
        string name { get; }
    }

    /// <summary>Follows its group: the key is taken from the added component, and from the removed one on removal.</summary>
    public abstract class AbstractEntityIndex<TEntity, TKey> : IEntityIndex where TEntity : class, IEntity {
        protected readonly IGroup<TEntity> _group;
        protected readonly Func<TEntity, IComponent, TKey> _getKey;

        protected AbstractEntityIndex(string name, IGroup<TEntity> group, Func<TEntity, IComponent, TKey> getKey) {
            this.name = name;
            _group = group;
            _getKey = getKey;
        }

        public string name { get; private set; }

        protected void Activate() {
            // The handlers are anonymous, so the index can never be unhooked; Entitas' entity
            // indices also have Deactivate and retain the entities they hold.
            _group.OnEntityAdded += (group, entity, index, component) => AddEntity(_getKey(entity, component), entity);
            _group.OnEntityRemoved += (group, entity, index, component) => RemoveEntity(_getKey(entity, component), entity);
            foreach (var entity in _group) {
                // Entitas calls getKey with a null component for entities already in the group;
                // this stub passes the first component found at the matcher's indices, or null if
                // none is found.
                AddEntity(_getKey(entity, componentOf(entity)), entity);
            }
        }

        IComponent componentOf(TEntity entity) {
            foreach (var index in _group.matcher.indices) {
                if (entity.HasComponent(index)) {
                    return entity.GetComponent(index);
                }
            }
            return null;
        }

        protected abstract void AddEntity(TKey key, TEntity entity);

        protected abstract void RemoveEntity(TKey key, TEntity entity);

        public override string ToString() {
            return name;
        }
    }

    /// <summary>Many entities a key.</summary>
    public class EntityIndex<TEntity, TKey> : AbstractEntityIndex<TEntity, TKey> where TEntity : class, IEntity {
        readonly Dictionary<TKey, HashSet<TEntity>> _index = new Dictionary<TKey, HashSet<TEntity>>();

        public EntityIndex(string name, IGroup<TEntity> group, Func<TEntity, IComponent, TKey> getKey) : base(name, group, getKey) {
            Activate();
        }

        /// <summary>The live set for the key (empty when none).</summary>
        public HashSet<TEntity> GetEntities(TKey key) {
            HashSet<TEntity> entities;
            if (!_index.TryGetValue(key, out entities)) {
                entities = new HashSet<TEntity>();
                _index.Add(key, entities);
            }
            return entities;
        }

        protected override void AddEntity(TKey key, TEntity entity) {
            GetEntities(key).Add(entity);
        }

        protected override void RemoveEntity(TKey key, TEntity entity) {
            GetEntities(key).Remove(entity);
        }
    }

    /// <summary>One entity a key; a second entity with the same key throws.</summary>
    public class PrimaryEntityIndex<TEntity, TKey> : AbstractEntityIndex<TEntity, TKey> where TEntity : class, IEntity {
        readonly Dictionary<TKey, TEntity> _index = new Dictionary<TKey, TEntity>();

        public PrimaryEntityIndex(string name, IGroup<TEntity> group, Func<TEntity, IComponent, TKey> getKey) : base(name, group, getKey) {
            Activate();
        }

        /// <summary>The entity with the key, or null.</summary>
        public TEntity GetEntity(TKey key) {
            TEntity entity;
            _index.TryGetValue(key, out entity);
            return entity;
        }

        protected override void AddEntity(TKey key, TEntity entity) {
            if (_index.ContainsKey(key)) {
                throw new EntitasException("Entity for key '" + key + "' already exists!", "Only one entity for a primary key is allowed.");
            }
            _index.Add(key, entity);
        }

        protected override void RemoveEntity(TKey key, TEntity entity) {
            _index.Remove(key);
        }
    }
}
