/*
 * Vector3 shared by the Game, Audio and Combat contexts; CreatePositionalSFX sets it on audio
 * entities.
 */
using UnityEngine;
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Game, Audio, Combat]
public sealed class PositionComponent : IComponent
{
    public Vector3 value;
}
