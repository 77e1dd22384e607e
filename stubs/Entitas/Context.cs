// Stand-in for the Entitas ECS framework: contexts (entity sets with their groups and indices).
using System;
using System.Collections.Generic;
using System.Linq;

namespace Entitas {

    public interface IContext {
        void Reset();
    }

    public interface IContext<TEntity> : IContext where TEntity : class, IEntity {
        TEntity CreateEntity();
        TEntity[] GetEntities();
        IGroup<TEntity> GetGroup(IMatcher<TEntity> matcher);
        void AddEntityIndex(IEntityIndex entityIndex);
        IEntityIndex GetEntityIndex(string name);
    }

    public interface IContexts {
        IContext[] allContexts { get; }
    }

    public class Context<TEntity> : IContext<TEntity> where TEntity : class, IEntity {
        readonly int _totalComponents;
        readonly int _startCreationIndex;
        int _creationIndex;
        readonly ContextInfo _contextInfo;
        readonly Func<IEntity, IAERC> _aercFactory;
        readonly Func<TEntity> _entityFactory;
        readonly Stack<IComponent>[] _componentPools;
        readonly HashSet<TEntity> _entities = new HashSet<TEntity>();
        TEntity[] _entitiesCache;
        readonly Dictionary<IMatcher<TEntity>, Group<TEntity>> _groups = new Dictionary<IMatcher<TEntity>, Group<TEntity>>();
        readonly List<Group<TEntity>>[] _groupsForIndex;
        readonly Dictionary<string, IEntityIndex> _entityIndices = new Dictionary<string, IEntityIndex>();

        public Context(int totalComponents, int startCreationIndex, ContextInfo contextInfo, Func<IEntity, IAERC> aercFactory, Func<TEntity> entityFactory) {
            _totalComponents = totalComponents;
            _startCreationIndex = _creationIndex = startCreationIndex;
            _contextInfo = contextInfo;
            _aercFactory = aercFactory;
            _entityFactory = entityFactory;
            _componentPools = new Stack<IComponent>[totalComponents];
            _groupsForIndex = new List<Group<TEntity>>[totalComponents];
        }

        /// <summary>
        /// Each call builds a new entity through the factory and does no more than what follows.
        /// The Entitas context first reuses an entity destroyed earlier, retains the entity for the
        /// context and raises OnEntityCreated.
        /// </summary>
        public TEntity CreateEntity() {
            var entity = _entityFactory();
            var e = (Entity)(IEntity)entity;
            e.Initialize(_creationIndex++, _totalComponents, _componentPools, _contextInfo, _aercFactory(entity));
            e.onComponentAddedOrRemoved = updateGroupsComponentAddedOrRemoved;
            e.onComponentReplaced = updateGroupsComponentReplaced;
            e.onDestroy = onDestroyEntity;
            _entities.Add(entity);
            _entitiesCache = null;
            return entity;
        }

        public TEntity[] GetEntities() {
            return _entitiesCache ?? (_entitiesCache = _entities.ToArray());
        }

        /// <summary>
        /// Same as the ContextExtension method; as a member it also binds in the game's files that
        /// call it on a context without importing the Entitas namespace.
        /// </summary>
        public TEntity[] GetEntities(IMatcher<TEntity> matcher) {
            return GetGroup(matcher).GetEntities();
        }

        /// <summary>One group a matcher (equal matchers share it), filled with the matching entities.</summary>
        public IGroup<TEntity> GetGroup(IMatcher<TEntity> matcher) {
            Group<TEntity> group;
            if (!_groups.TryGetValue(matcher, out group)) {
                // No OnGroupCreated event is raised for the new group here, unlike the Entitas
                // context.
                group = new Group<TEntity>(matcher);
                foreach (var entity in GetEntities()) {
                    group.HandleEntitySilently(entity);
                }
                _groups.Add(matcher, group);
                foreach (var index in matcher.indices) {
                    (_groupsForIndex[index] ?? (_groupsForIndex[index] = new List<Group<TEntity>>())).Add(group);
                }
            }
            return group;
        }

        public void AddEntityIndex(IEntityIndex entityIndex) {
            if (_entityIndices.ContainsKey(entityIndex.name)) {
                // The stub throws a plain EntitasException here, where Entitas throws
                // ContextEntityIndexDoesAlreadyExistException.
                throw new EntitasException("Cannot add entity index '" + entityIndex.name + "' to context '" + this + "'!",
                    "An entity index with this name has already been added.");
            }
            _entityIndices.Add(entityIndex.name, entityIndex);
        }

        public IEntityIndex GetEntityIndex(string name) {
            IEntityIndex entityIndex;
            if (!_entityIndices.TryGetValue(name, out entityIndex)) {
                // The stub throws a plain EntitasException here, where Entitas throws
                // ContextEntityIndexDoesNotExistException.
                throw new EntitasException("Cannot get entity index '" + name + "' from context '" + this + "'!",
                    "No entity index with this name has been added.");
            }
            return entityIndex;
        }

        /// <summary>Destroys every entity (groups, collectors and indices see them go) and restarts the creation index.</summary>
        public void Reset() {
            foreach (var entity in GetEntities()) {
                if (entity.isEnabled) {
                    entity.Destroy();
                }
            }
            _creationIndex = _startCreationIndex;
        }

        // Every group of the index is updated first, then their events fire.
        void updateGroupsComponentAddedOrRemoved(IEntity entity, int index, IComponent component) {
            var groups = _groupsForIndex[index];
            if (groups == null) {
                return;
            }
            var tEntity = (TEntity)entity;
            var n = groups.Count;
            var events = new GroupChanged<TEntity>[n];
            for (int i = 0; i < n; i++) {
                events[i] = groups[i].HandleEntity(tEntity);
            }
            for (int i = 0; i < n; i++) {
                events[i]?.Invoke(groups[i], tEntity, index, component);
            }
        }

        void updateGroupsComponentReplaced(IEntity entity, int index, IComponent previousComponent, IComponent newComponent) {
            var groups = _groupsForIndex[index];
            if (groups == null) {
                return;
            }
            var tEntity = (TEntity)entity;
            for (int i = 0, n = groups.Count; i < n; i++) {
                groups[i].UpdateEntity(tEntity, index, previousComponent, newComponent);
            }
        }

        void onDestroyEntity(IEntity entity) {
            // The stub only drops the entity from the set and cache before destroying it. Entitas
            // also raises OnEntityWillBeDestroyed and OnEntityDestroyed, then keeps the entity for
            // reuse or as retained until it is released.
            _entities.Remove((TEntity)entity);
            _entitiesCache = null;
            ((Entity)entity).InternalDestroy();
        }

        public override string ToString() {
            return _contextInfo.name;
        }
    }

    public static class ContextExtension {
        public static TEntity[] GetEntities<TEntity>(this IContext<TEntity> context, IMatcher<TEntity> matcher) where TEntity : class, IEntity {
            return context.GetGroup(matcher).GetEntities();
        }
    }
}
