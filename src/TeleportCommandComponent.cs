/*
 * Game-context component that holds a single Vector3 position.
 */
using UnityEngine;
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Game]
public class TeleportCommandComponent : IComponent
{
    public Vector3 position;
}
