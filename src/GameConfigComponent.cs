/*
 * Unique Config-context component that holds a GameConfigData reference.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Config, Unique]
public sealed class GameConfigComponent : IComponent
{
    public GameConfigData value;
}
