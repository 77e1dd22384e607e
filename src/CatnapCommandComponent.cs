/*
 * Game-context component that carries a single float named remainingTime.
 */
using UnityEngine;
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Game]
public class CatnapCommandComponent : IComponent
{
    public float remainingTime;
}
