/*
 * Data-less Game flag with a Self event that fires when it is added.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Game, Event(EventTarget.Self)]
public sealed class KilledComponent: IComponent{}
