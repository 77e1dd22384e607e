/// <summary>
/// Groups the game state cleanup systems into a single feature.
/// </summary>
public sealed class GameStateCleanupSystems : Feature {

    public GameStateCleanupSystems(Contexts contexts) {
        Add(new DestroyDestroyedGameStateSystem(contexts));
    }
}
