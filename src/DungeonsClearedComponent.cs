/*
 * Unique GameState integer, held by at most one entity in that context.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[GameState, Unique]
public sealed class DungeonsClearedComponent : IComponent
{
    public int value;
}
