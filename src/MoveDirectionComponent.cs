/*
 * Game-context component that holds a single 2D vector.
 */
using UnityEngine;
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Game]
public sealed class MoveDirectionComponent : IComponent
{
    public Vector2 value;
}
