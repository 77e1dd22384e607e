/// <summary>
/// The event systems of the GameState context, ordered by priority, then by name.
/// </summary>
public sealed class GameStateEventSystems : Feature {

    public GameStateEventSystems(Contexts contexts) {
        Add(new CurrentQuestEventSystem(contexts)); // priority: 0
        Add(new EnvironmentEventSystem(contexts)); // priority: 0
        Add(new EquippedItemsEventSystem(contexts)); // priority: 0
        Add(new EquippedSpellsEventSystem(contexts)); // priority: 0
        Add(new ExperienceEventSystem(contexts)); // priority: 0
        Add(new GameModeEventSystem(contexts)); // priority: 0
        Add(new GameOverEventSystem(contexts)); // priority: 0
        Add(new GameStateDestroyedEventSystem(contexts)); // priority: 0
        Add(new GoldEventSystem(contexts)); // priority: 0
        Add(new LevelEventSystem(contexts)); // priority: 0
        Add(new NextQuestEventSystem(contexts)); // priority: 0
        Add(new ObtainedEventSystem(contexts)); // priority: 0
        Add(new ObtainedRemovedEventSystem(contexts)); // priority: 0
        Add(new Player1CatEventSystem(contexts)); // priority: 0
        Add(new SpellsAttainedListEventSystem(contexts)); // priority: 0
        Add(new SpellsAttainedListRemovedEventSystem(contexts)); // priority: 0
    }
}
