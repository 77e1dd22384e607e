// Stand-in for the Entitas ECS framework: systems, reactive systems and the Systems list.
using System.Collections.Generic;

namespace Entitas {

    public interface ISystem {
    }

    public interface IInitializeSystem : ISystem {
        void Initialize();
    }

    public interface IExecuteSystem : ISystem {
        void Execute();
    }

    public interface ICleanupSystem : ISystem {
        void Cleanup();
    }

    public interface ITearDownSystem : ISystem {
        void TearDown();
    }

    public interface IReactiveSystem : IExecuteSystem {
        void Activate();
        void Deactivate();
    }

    /// <summary>
    /// Its collector gathers entities between executions; Execute hands over those that still pass
    /// Filter (in a reused list) and empties the collector first.
    /// </summary>
    public abstract class ReactiveSystem<TEntity> : IReactiveSystem where TEntity : class, IEntity {
        readonly ICollector<TEntity> _collector;
        readonly List<TEntity> _buffer = new List<TEntity>();

        protected ReactiveSystem(IContext<TEntity> context) {
            _collector = GetTrigger(context);
        }

        protected abstract ICollector<TEntity> GetTrigger(IContext<TEntity> context);

        protected abstract bool Filter(TEntity entity);

        protected abstract void Execute(List<TEntity> entities);

        public void Activate() {
            _collector.Activate();
        }

        public void Deactivate() {
            _collector.Deactivate();
        }

        public void Execute() {
            if (_collector.count == 0) {
                return;
            }
            foreach (var e in _collector.collectedEntities) {
                if (Filter(e)) {
                    // Entitas retains each filtered entity here and releases it after Execute; no
                    // retain is taken in this stub.
                    _buffer.Add(e);
                }
            }
            _collector.ClearCollectedEntities();
            if (_buffer.Count != 0) {
                try {
                    Execute(_buffer);
                } finally {
                    _buffer.Clear();
                }
            }
        }

        public override string ToString() {
            return "ReactiveSystem(" + GetType().Name + ")";
        }
    }

    /// <summary>A reactive system over collectors of several contexts whose entities share TEntity.</summary>
    public abstract class MultiReactiveSystem<TEntity, TContexts> : IReactiveSystem where TEntity : class, IEntity where TContexts : class, IContexts {
        readonly ICollector[] _collectors;
        readonly List<TEntity> _buffer = new List<TEntity>();

        protected MultiReactiveSystem(TContexts contexts) {
            _collectors = GetTrigger(contexts);
        }

        protected abstract ICollector[] GetTrigger(TContexts contexts);

        protected abstract bool Filter(TEntity entity);

        protected abstract void Execute(List<TEntity> entities);

        public void Activate() {
            foreach (var collector in _collectors) {
                collector.Activate();
            }
        }

        public void Deactivate() {
            foreach (var collector in _collectors) {
                collector.Deactivate();
            }
        }

        public void Execute() {
            foreach (var collector in _collectors) {
                if (collector.count == 0) {
                    continue;
                }
                // Each collector's entities go straight into the buffer, so an entity gathered by
                // two collectors is passed twice; Entitas first merges them into one set.
                foreach (var e in collector.GetCollectedEntities<TEntity>()) {
                    if (Filter(e)) {
                        _buffer.Add(e);
                    }
                }
                collector.ClearCollectedEntities();
            }
            if (_buffer.Count != 0) {
                try {
                    Execute(_buffer);
                } finally {
                    _buffer.Clear();
                }
            }
        }

        public override string ToString() {
            return "MultiReactiveSystem(" + GetType().Name + ")";
        }
    }

    /// <summary>Runs its systems in the order they were added; a Systems can hold other Systems.</summary>
    public class Systems : IInitializeSystem, IExecuteSystem, ICleanupSystem, ITearDownSystem {
        protected readonly List<IInitializeSystem> _initializeSystems = new List<IInitializeSystem>();
        protected readonly List<IExecuteSystem> _executeSystems = new List<IExecuteSystem>();
        protected readonly List<ICleanupSystem> _cleanupSystems = new List<ICleanupSystem>();
        protected readonly List<ITearDownSystem> _tearDownSystems = new List<ITearDownSystem>();

        public virtual Systems Add(ISystem system) {
            if (system is IInitializeSystem initializeSystem) _initializeSystems.Add(initializeSystem);
            if (system is IExecuteSystem executeSystem) _executeSystems.Add(executeSystem);
            if (system is ICleanupSystem cleanupSystem) _cleanupSystems.Add(cleanupSystem);
            if (system is ITearDownSystem tearDownSystem) _tearDownSystems.Add(tearDownSystem);
            return this;
        }

        public virtual void Initialize() {
            for (int i = 0; i < _initializeSystems.Count; i++) {
                _initializeSystems[i].Initialize();
            }
        }

        public virtual void Execute() {
            for (int i = 0; i < _executeSystems.Count; i++) {
                _executeSystems[i].Execute();
            }
        }

        public virtual void Cleanup() {
            for (int i = 0; i < _cleanupSystems.Count; i++) {
                _cleanupSystems[i].Cleanup();
            }
        }

        public virtual void TearDown() {
            for (int i = 0; i < _tearDownSystems.Count; i++) {
                _tearDownSystems[i].TearDown();
            }
        }

        public void ActivateReactiveSystems() {
            foreach (var system in _executeSystems) {
                (system as IReactiveSystem)?.Activate();
                (system as Systems)?.ActivateReactiveSystems();
            }
        }

        public void DeactivateReactiveSystems() {
            foreach (var system in _executeSystems) {
                (system as IReactiveSystem)?.Deactivate();
                (system as Systems)?.DeactivateReactiveSystems();
            }
        }
    }
}
