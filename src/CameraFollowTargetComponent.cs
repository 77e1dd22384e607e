/*
 * Game-context component that holds a reference to a Unity Transform.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using UnityEngine;

[Game]
public sealed class CameraFollowTargetComponent : IComponent
{
    public Transform transform;
}
