/*
 * Game-context component that holds a reference to a Unity Rigidbody2D.
 */
using UnityEngine;
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Game]
public sealed class Rigidbody2DComponent : IComponent
{
    public Rigidbody2D value;
}
