/*
 * Per-unit AI state: a target entity, arrays of cast and projectile timers, a roll timer and two
 * threat counts.
 */
using UnityEngine;
using Entitas;
using Entitas.CodeGeneration.Attributes;

[GameAttribute]
public class AIStateComponent : IComponent
{
    public GameEntity target;

    public float[] castTimers;
    public float[] projectileTimers;
    public float rollTimer;

    public int p1threat;
    public int p2threat;
}
