/*
 * Game-context component that holds a single 2D vector value.
 */
using UnityEngine;
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Game]
public sealed class SizeComponent : IComponent
{
    public Vector2 value;
}
