/*
 * Game-context component that pairs a 2D direction vector with a float lifetime.
 */
using UnityEngine;
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Game]
public sealed class AttackCommandComponent : IComponent
{
    public Vector2 direction;
    public float lifetime;
}
