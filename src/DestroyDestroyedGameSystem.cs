/// <summary>
/// Destroys every game entity flagged Destroyed, during the cleanup phase at the end of the frame.
/// </summary>
public sealed class DestroyDestroyedGameSystem : Entitas.ICleanupSystem {

    readonly Entitas.IGroup<GameEntity> _group;
    readonly System.Collections.Generic.List<GameEntity> _buffer = new System.Collections.Generic.List<GameEntity>();

    public DestroyDestroyedGameSystem(Contexts contexts) {
        _group = contexts.game.GetGroup(GameMatcher.Destroyed);
    }

    public void Cleanup() {
        // Iterates over a copy, because destroying an entity removes it from the group.
        foreach (var e in _group.GetEntities(_buffer)) {
            e.Destroy();
        }
    }
}
