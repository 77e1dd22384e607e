/*
 * Combat-context component that holds a reference to a Unity Collider2D.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using UnityEngine;

[Combat]
public class ColliderComponent : IComponent
{
    public Collider2D value;
}
