/*
 * Stores a UnitTypes value on a game entity.
 */
using UnityEngine;
using Entitas;
using Entitas.CodeGeneration.Attributes;

[GameAttribute]
public class UnitTypeFilterComponent : IComponent
{
    public UnitTypes value;
}
