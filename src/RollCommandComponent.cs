/*
 * Game component that holds a 2D direction, a float distance and a float lifetime.
 */
using UnityEngine;
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Game]
public sealed class RollCommandComponent : IComponent
{
    public Vector2 direction;
    public float distance;
    public float lifetime;
}
