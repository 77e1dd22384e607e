/*
 * Unique transform used as the move target; touch tear-down removes it.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using UnityEngine;

[Input, Unique]
public sealed class InputMoveTargetComponent : IComponent
{
    public Transform value;
}
