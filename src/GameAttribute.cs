/// <summary>
/// Tags components for the "Game" context; its name matches GameContext.
/// </summary>
public sealed class GameAttribute : Entitas.CodeGeneration.Attributes.ContextAttribute {

    public GameAttribute() : base("Game") {
    }
}
