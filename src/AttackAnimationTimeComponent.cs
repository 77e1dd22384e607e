/*
 * Game-context float whose Self event notifies the entity's own listeners when it is added or
 * replaced.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Game]
[Event(EventTarget.Self)]
public class AttackAnimationTimeComponent : IComponent
{
    public float value;
}
