/*
 * Game-context component that holds a reference to a UnitData instance.
 */
using UnityEngine;
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Game]
public sealed class UnitComponent : IComponent
{
    public CatQuest.Data.UnitData data;
}
