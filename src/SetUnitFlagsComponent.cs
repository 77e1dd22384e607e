/*
 * Carries a set of unit flags together with the game entity they are meant for.
 */
using UnityEngine;
using Entitas;
using Entitas.CodeGeneration.Attributes;

[GameAttribute]
public class SetUnitFlagsComponent : IComponent
{
    public UnitFlags flags;
    public GameEntity target;
}
