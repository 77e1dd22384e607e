/*
 * Unique reference to a selected game entity; touch tear-down clears it.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Input, Unique]
public sealed class InputSelectedGameEntityComponent : IComponent
{
    public GameEntity value;
}
