/*
 * Unique Config-context component that holds a SavedGame reference.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Config, Unique]
public class RestartMewGameComponent : IComponent
{
    public SavedGame savedGame;
}
