/*
 * Holds a UnitSpawner link, indexed for lookup, plus two integer counts: currentCount and
 * spawnedCount.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Game]
public sealed class SpawnerComponent: IComponent
{
    [PrimaryEntityIndex]
    public UnitSpawner link;
    public int currentCount;
    public int spawnedCount;
}
