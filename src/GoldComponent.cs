/*
 * Unique GameState integer whose Self event fires each time it is added or replaced.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[GameState, Unique]
[Event(EventTarget.Self)]
public sealed class GoldComponent : IComponent {
    public int value;
}
