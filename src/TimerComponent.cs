/*
 * Game and Combat component: a float remainingTime plus a boolean update.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Game, Combat]
public sealed class TimerComponent : IComponent
{
    public float remainingTime;
    public bool update;
}
