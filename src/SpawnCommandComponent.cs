/*
 * Game component with an integer level, a Vector3 position, a 2D facing and a float duration.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using UnityEngine;

[Game]
public class SpawnCommandComponent : IComponent
{
    public int level;
    public Vector3 position;
    public Vector2 facing;
    public float duration;
}
