/*
 * While present, CQ1GridSystem derives player position from the camera's center ray.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using UnityEngine;

[WorldGrid, Unique]
public class WorldGridActivePositionComponent : IComponent
{
    public Vector3 value;
}
