/// <summary>
/// Destroys every game state entity flagged Destroyed, during the cleanup phase at the end of the
/// frame.
/// </summary>
public sealed class DestroyDestroyedGameStateSystem : Entitas.ICleanupSystem {

    readonly Entitas.IGroup<GameStateEntity> _group;
    readonly System.Collections.Generic.List<GameStateEntity> _buffer = new System.Collections.Generic.List<GameStateEntity>();

    public DestroyDestroyedGameStateSystem(Contexts contexts) {
        _group = contexts.gameState.GetGroup(GameStateMatcher.Destroyed);
    }

    public void Cleanup() {
        // Iterates over a copy, because destroying an entity removes it from the group.
        foreach (var e in _group.GetEntities(_buffer)) {
            e.Destroy();
        }
    }
}
