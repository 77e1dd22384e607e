/*
 * Flag used in four contexts; the Cleanup attribute generates systems that destroy every entity
 * carrying it.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Game, Combat, Audio, GameState]
[Event(EventTarget.Self)]
[Cleanup(CleanupMode.DestroyEntity)]
public sealed class DestroyedComponent : IComponent { }
