/// <summary>
/// The context for game entities.
/// </summary>
public sealed class GameContext : Entitas.Context<GameEntity> {

    /// <summary>
    /// Passes the component count, a first creation index of 0, names and types for debugging, an
    /// UnsafeAERC per entity for retain counting, and a factory that builds each GameEntity.
    /// </summary>
    public GameContext()
            : base(
                GameComponentsLookup.TotalComponents,
                0,
                new Entitas.ContextInfo(
                    "Game",
                    GameComponentsLookup.componentNames,
                    GameComponentsLookup.componentTypes
                ),
                entity => new Entitas.UnsafeAERC(),
                () => new GameEntity()
            ) {
    }
}
