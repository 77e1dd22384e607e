/*
 * Marks a request to swap players, carrying a lifetime value.
 */
using UnityEngine;
using Entitas;
using Entitas.CodeGeneration.Attributes;

[GameAttribute]
public class SwapPlayerCommandComponent : IComponent
{
    public float lifetime;
}
