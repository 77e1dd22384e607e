/*
 * Holds a ranged weapon HP reduction percentage; adding or replacing it and removing it each raise
 * events on the entity.
 */
using UnityEngine;
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Game][Event(EventTarget.Self)][Event(EventTarget.Self, Entitas.CodeGeneration.Attributes.EventType.Removed)]
public class RangedWeaponHPReductionComponent : IComponent
{
    public float percentage;
}
