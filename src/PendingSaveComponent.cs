using Entitas;
using Entitas.CodeGeneration.Attributes;

/// <summary>
/// Flag: the game state has changed and is waiting to be saved.
/// </summary>
[GameState, Unique]
public sealed class PendingSaveComponent : IComponent { }
