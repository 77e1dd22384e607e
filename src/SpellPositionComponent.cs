/*
 * Combat-context component that holds a single Vector3 value.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using UnityEngine;

[Combat]
public class SpellPositionComponent : IComponent
{
    public Vector3 value;
}
