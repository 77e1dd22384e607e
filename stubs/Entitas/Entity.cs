// Stand-in for the Entitas ECS framework: entities and their components.
using System;
using System.Collections.Generic;

namespace Entitas {

    public interface IComponent {
    }

    /// <summary>Owner counting of an entity. The game only names it (the context's factory argument).</summary>
    public interface IAERC {
    }

    /// <summary>
    /// Empty in this stub, while Entitas' UnsafeAERC counts Retain and Release calls without
    /// recording the owners.
    /// </summary>
    public sealed class UnsafeAERC : IAERC {
    }

    public class EntitasException : Exception {
        public EntitasException(string message, string hint)
            : base(hint != null ? message + "\n" + hint : message) {
        }
    }

    public class ContextInfo {
        public readonly string name;
        public readonly string[] componentNames;
        public readonly Type[] componentTypes;

        public ContextInfo(string name, string[] componentNames, Type[] componentTypes) {
            this.name = name;
            this.componentNames = componentNames;
            this.componentTypes = componentTypes;
        }
    }

    public interface IEntity : IAERC {
        bool isEnabled { get; }
        void AddComponent(int index, IComponent component);
        void RemoveComponent(int index);
        void ReplaceComponent(int index, IComponent component);
        IComponent GetComponent(int index);
        bool HasComponent(int index);
        IComponent CreateComponent(int index, Type type);
        Stack<IComponent> GetComponentPool(int index);
        void Destroy();
    }

    /// <summary>
    /// An entity holds one slot a component index. Its context hooks the callbacks below to keep
    /// its groups up to date. Removed and replaced components go back to the context's pool.
    /// </summary>
    public class Entity : IEntity {
        IComponent[] _components;
        Stack<IComponent>[] _componentPools;
        ContextInfo _contextInfo;
        /// <summary>
        /// Stored but never used, because entities here keep no retain count; Entitas returns a
        /// destroyed entity to its context's pool only once that count drops to zero.
        /// </summary>
        IAERC _aerc;

        /// <summary>
        /// One callback covers both adds and removes, where Entitas raises separate
        /// OnComponentAdded and OnComponentRemoved events; a handler tells them apart by whether
        /// the entity still has the component at index.
        /// </summary>
        internal Action<IEntity, int, IComponent> onComponentAddedOrRemoved;
        internal Action<IEntity, int, IComponent, IComponent> onComponentReplaced;
        internal Action<IEntity> onDestroy;

        public int creationIndex { get; private set; }
        public bool isEnabled { get; private set; }

        /// <summary>The creation index, as Entitas' own entity comparer hashes, so groups and collectors keep one order from run to run.</summary>
        public override int GetHashCode() => creationIndex;

        internal void Initialize(int creationIndex, int totalComponents, Stack<IComponent>[] componentPools, ContextInfo contextInfo, IAERC aerc) {
            this.creationIndex = creationIndex;
            _components = new IComponent[totalComponents];
            _componentPools = componentPools;
            _contextInfo = contextInfo;
            _aerc = aerc;
            isEnabled = true;
        }

        public void AddComponent(int index, IComponent component) {
            if (!isEnabled) {
                throw new EntitasException("Cannot add component '" + nameOf(index) + "' to " + this + "!", "The entity is destroyed.");
            }
            if (HasComponent(index)) {
                throw new EntitasException("Cannot add component '" + nameOf(index) + "' to " + this + "!",
                    "You should check if an entity already has the component before adding it or use entity.ReplaceComponent().");
            }
            _components[index] = component;
            onComponentAddedOrRemoved?.Invoke(this, index, component);
        }

        public void RemoveComponent(int index) {
            if (!isEnabled) {
                throw new EntitasException("Cannot remove component '" + nameOf(index) + "' from " + this + "!", "The entity is destroyed.");
            }
            if (!HasComponent(index)) {
                throw new EntitasException("Cannot remove component '" + nameOf(index) + "' from " + this + "!",
                    "You should check if an entity has the component before removing it.");
            }
            replace(index, null);
        }

        public void ReplaceComponent(int index, IComponent component) {
            if (!isEnabled) {
                throw new EntitasException("Cannot replace component '" + nameOf(index) + "' on " + this + "!", "The entity is destroyed.");
            }
            if (HasComponent(index)) {
                replace(index, component);
            } else if (component != null) {
                AddComponent(index, component);
            }
        }

        void replace(int index, IComponent replacement) {
            var previous = _components[index];
            if (replacement == previous) {
                onComponentReplaced?.Invoke(this, index, previous, replacement);
                return;
            }
            _components[index] = replacement;
            if (replacement != null) {
                onComponentReplaced?.Invoke(this, index, previous, replacement);
            } else {
                onComponentAddedOrRemoved?.Invoke(this, index, previous);
            }
            GetComponentPool(index).Push(previous);
        }

        public IComponent GetComponent(int index) {
            if (!HasComponent(index)) {
                throw new EntitasException("Cannot get component '" + nameOf(index) + "' from " + this + "!",
                    "You should check if an entity has the component before getting it.");
            }
            return _components[index];
        }

        public bool HasComponent(int index) {
            return _components[index] != null;
        }

        /// <summary>A pooled instance when there is one (its fields keep their old values), else a new one.</summary>
        public IComponent CreateComponent(int index, Type type) {
            var pool = GetComponentPool(index);
            return pool.Count > 0 ? pool.Pop() : (IComponent)Activator.CreateInstance(type);
        }

        public Stack<IComponent> GetComponentPool(int index) {
            return _componentPools[index] ?? (_componentPools[index] = new Stack<IComponent>());
        }

        public void Destroy() {
            if (!isEnabled) {
                throw new EntitasException("Cannot destroy " + this + "!", "The entity is already destroyed.");
            }
            onDestroy(this);
        }

        /// <summary>Called by the context: disables the entity, then removes its components one by one.</summary>
        internal void InternalDestroy() {
            isEnabled = false;
            for (int i = 0; i < _components.Length; i++) {
                if (_components[i] != null) {
                    replace(i, null);
                }
            }
            onComponentAddedOrRemoved = null;
            onComponentReplaced = null;
            onDestroy = null;
        }

        string nameOf(int index) {
            var names = _contextInfo != null ? _contextInfo.componentNames : null;
            return names != null && index >= 0 && index < names.Length ? names[index] : index.ToString();
        }

        public override string ToString() {
            var names = new List<string>();
            if (_components != null) {
                for (int i = 0; i < _components.Length; i++) {
                    if (_components[i] != null) {
                        names.Add(nameOf(i));
                    }
                }
            }
            return "Entity_" + creationIndex + "(" + string.Join(", ", names) + ")";
        }
    }
}
