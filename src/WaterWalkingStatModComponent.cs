/*
 * Holds a single StatModifier value on a game entity.
 */
using UnityEngine;
using Entitas;
using Entitas.CodeGeneration.Attributes;

[GameAttribute]
public class WaterWalkingStatModComponent : IComponent
{
    public StatModifier value;
}
