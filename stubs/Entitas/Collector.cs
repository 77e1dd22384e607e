// Stand-in for the Entitas ECS framework: collectors (entities gathered from group events).
using System.Collections.Generic;
using System.Linq;

namespace Entitas {

    public enum GroupEvent : byte {
        Added,
        Removed,
        AddedOrRemoved
    }

    public struct TriggerOnEvent<TEntity> where TEntity : class, IEntity {
        public readonly IMatcher<TEntity> matcher;
        public readonly GroupEvent groupEvent;

        public TriggerOnEvent(IMatcher<TEntity> matcher, GroupEvent groupEvent) {
            this.matcher = matcher;
            this.groupEvent = groupEvent;
        }
    }

    public static class TriggerOnEventMatcherExtension {
        public static TriggerOnEvent<TEntity> Added<TEntity>(this IMatcher<TEntity> matcher) where TEntity : class, IEntity {
            return new TriggerOnEvent<TEntity>(matcher, GroupEvent.Added);
        }

        public static TriggerOnEvent<TEntity> Removed<TEntity>(this IMatcher<TEntity> matcher) where TEntity : class, IEntity {
            return new TriggerOnEvent<TEntity>(matcher, GroupEvent.Removed);
        }

        public static TriggerOnEvent<TEntity> AddedOrRemoved<TEntity>(this IMatcher<TEntity> matcher) where TEntity : class, IEntity {
            return new TriggerOnEvent<TEntity>(matcher, GroupEvent.AddedOrRemoved);
        }
    }

    public interface ICollector {
        int count { get; }
        void Activate();
        void Deactivate();
        void ClearCollectedEntities();
        IEnumerable<TCast> GetCollectedEntities<TCast>() where TCast : class;
    }

    public interface ICollector<TEntity> : ICollector where TEntity : class, IEntity {
        HashSet<TEntity> collectedEntities { get; }
    }

    /// <summary>Gathers the entities that enter (or leave) its groups while active; starts active.</summary>
    public class Collector<TEntity> : ICollector<TEntity> where TEntity : class, IEntity {
        readonly HashSet<TEntity> _collectedEntities = new HashSet<TEntity>();
        readonly IGroup<TEntity>[] _groups;
        readonly GroupEvent[] _groupEvents;
        readonly GroupChanged<TEntity> _addEntity;

        /// <summary>
        /// No check that groups and groupEvents have the same length, unlike Entitas, which throws
        /// a CollectorException; in this stub a shorter groupEvents fails in Activate with an index
        /// error instead.
        /// </summary>
        public Collector(IGroup<TEntity>[] groups, GroupEvent[] groupEvents) {
            _groups = groups;
            _groupEvents = groupEvents;
            _addEntity = addEntity;
            Activate();
        }

        public HashSet<TEntity> collectedEntities {
            get { return _collectedEntities; }
        }

        public int count {
            get { return _collectedEntities.Count; }
        }

        public void Activate() {
            for (int i = 0; i < _groups.Length; i++) {
                var group = _groups[i];
                var groupEvent = _groupEvents[i];
                group.OnEntityAdded -= _addEntity;
                group.OnEntityRemoved -= _addEntity;
                if (groupEvent != GroupEvent.Removed) {
                    group.OnEntityAdded += _addEntity;
                }
                if (groupEvent != GroupEvent.Added) {
                    group.OnEntityRemoved += _addEntity;
                }
            }
        }

        public void Deactivate() {
            foreach (var group in _groups) {
                group.OnEntityAdded -= _addEntity;
                group.OnEntityRemoved -= _addEntity;
            }
            ClearCollectedEntities();
        }

        public void ClearCollectedEntities() {
            _collectedEntities.Clear();
        }

        public IEnumerable<TCast> GetCollectedEntities<TCast>() where TCast : class {
            return _collectedEntities.Cast<TCast>();
        }

        void addEntity(IGroup<TEntity> group, TEntity entity, int index, IComponent component) {
            // Entitas retains the entity when it first enters the set and releases it when the set
            // is cleared; this stub keeps no owner count.
            _collectedEntities.Add(entity);
        }
    }

    public static class CollectorContextExtension {
        public static ICollector<TEntity> CreateCollector<TEntity>(this IContext<TEntity> context, IMatcher<TEntity> matcher) where TEntity : class, IEntity {
            return context.CreateCollector(new TriggerOnEvent<TEntity>(matcher, GroupEvent.Added));
        }

        public static ICollector<TEntity> CreateCollector<TEntity>(this IContext<TEntity> context, params TriggerOnEvent<TEntity>[] triggers) where TEntity : class, IEntity {
            return new Collector<TEntity>(
                triggers.Select(t => context.GetGroup(t.matcher)).ToArray(),
                triggers.Select(t => t.groupEvent).ToArray());
        }
    }
}
