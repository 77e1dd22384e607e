/*
 * Game integer whose Self event notifies the entity's listeners when it is added or replaced.
 */
using UnityEngine;
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Game]
[Event(EventTarget.Self)]
public sealed class HealthComponent : IComponent
{
    public int value;
}
