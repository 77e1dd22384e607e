/*
 * Points a unit at the spawner entity that created it; the index lets code find all units of one
 * spawner.
 */
using UnityEngine;
using Entitas;
using Entitas.CodeGeneration.Attributes;

[GameAttribute]
public sealed class SpawnerRefComponent : IComponent
{
    [EntityIndex]
    public GameEntity value;
}
