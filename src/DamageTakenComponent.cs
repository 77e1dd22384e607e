/*
 * Game component with two integers, defenceHit and healthHit; its Self event fires when it is
 * added or replaced.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Game]
[Event(EventTarget.Self)]
public sealed class DamageTakenComponent : IComponent
{
    public int defenceHit;
    public int healthHit;
}
