/*
 * Data-less Game flag that raises Self events on both addition and removal.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Game]
[Event(EventTarget.Self)]
[Event(EventTarget.Self, EventType.Removed)]
public sealed class InCombatModeComponent : IComponent {}
