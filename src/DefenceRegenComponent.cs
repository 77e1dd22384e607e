/*
 * Game-context float that stores the time remaining until the next tick.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Game]
public sealed class DefenceRegenComponent: IComponent
{
    public float timeRemainingToNextTick;
}
