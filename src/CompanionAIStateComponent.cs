/*
 * Companion AI state: current target, remaining attacks, delay before the next attack, and a
 * spell-cast countdown.
 */
using UnityEngine;
using Entitas;
using Entitas.CodeGeneration.Attributes;

[GameAttribute]
public class CompanionAIStateComponent : IComponent
{
    public GameEntity target;
    public int attacksLeft;
    public float attackDelayTimeRemaining;

    public float spellCastPeriodCountdown;
}
