// Stand-in for the Entitas ECS framework: code generator attributes (markers; the game reads only PostConstructor).
using System;

namespace Entitas.CodeGeneration.Attributes {

    public enum EventTarget {
        Any,
        Self
    }

    public enum EventType {
        Added,
        Removed
    }

    public enum CleanupMode {
        RemoveComponent,
        DestroyEntity
    }

    /// <summary>Base of the game's context attributes ([Game], [Audio], ...).</summary>
    public class ContextAttribute : Attribute {
        public readonly string contextName;

        public ContextAttribute(string contextName) {
            this.contextName = contextName;
        }
    }

    public class UniqueAttribute : Attribute {
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct, AllowMultiple = true)]
    public class EventAttribute : Attribute {
        public readonly EventTarget eventTarget;
        public readonly EventType eventType;
        public readonly int priority;

        public EventAttribute(EventTarget eventTarget, EventType eventType = EventType.Added, int priority = 0) {
            this.eventTarget = eventTarget;
            this.eventType = eventType;
            this.priority = priority;
        }
    }

    public class CleanupAttribute : Attribute {
        public readonly CleanupMode cleanupMode;

        public CleanupAttribute(CleanupMode cleanupMode) {
            this.cleanupMode = cleanupMode;
        }
    }

    public class FlagPrefixAttribute : Attribute {
        public readonly string prefix;

        public FlagPrefixAttribute(string prefix) {
            this.prefix = prefix;
        }
    }

    public class DontGenerateAttribute : Attribute {
        public readonly bool generateIndex;

        public DontGenerateAttribute(bool generateIndex = true) {
            this.generateIndex = generateIndex;
        }
    }

    public class EntityIndexAttribute : Attribute {
    }

    public class PrimaryEntityIndexAttribute : Attribute {
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class PostConstructorAttribute : Attribute {
    }

    public class ComponentNameAttribute : Attribute {
        public readonly string[] componentNames;

        public ComponentNameAttribute(params string[] componentNames) {
            this.componentNames = componentNames;
        }
    }
}
