/*
 * Holds a GameObject and a Transform; camera targets are looked up by this Transform.
 */
using UnityEngine;
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Game]
public sealed class ViewComponent : IComponent
{
    public GameObject gameObject;
    public Transform transform;
}
