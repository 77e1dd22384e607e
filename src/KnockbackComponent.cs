/*
 * Game component that holds a 2D direction plus a float distance, duration and lifetime.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using UnityEngine;

[Game]
public sealed class KnockbackComponent : IComponent
{
    public Vector2 direction;
    public float distance;
    public float duration;
    public float lifetime;
}
