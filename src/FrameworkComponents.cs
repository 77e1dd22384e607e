/*
 * Data-less Entitas markers for transition phases, each generating a per-entity event listener;
 * exit-ended fires on add.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Framework]
[Event(EventTarget.Self)]
public class TransitionEnterStartedComponent : IComponent { }

[Framework]
[Event(EventTarget.Self, EventType.Added, 1)]
public class TransitionExitEndedComponent : IComponent { }

[Framework]
[Event(EventTarget.Self)]
public class TransitionExitStartedComponent : IComponent { }
