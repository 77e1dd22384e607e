/// <summary>
/// Tags components for the "GameState" context; its name matches GameStateContext.
/// </summary>
public sealed class GameStateAttribute : Entitas.CodeGeneration.Attributes.ContextAttribute {

    public GameStateAttribute() : base("GameState") {
    }
}
