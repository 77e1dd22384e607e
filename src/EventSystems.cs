/// <summary>
/// Groups the game, game-state and quest event systems into one Feature.
/// </summary>
public class EventSystems : Feature
{
    public EventSystems(Contexts contexts)
    {
        Add(new GameEventSystems(contexts));
        Add(new GameStateEventSystems(contexts));
        Add(new QuestEventSystems(contexts));
    }
}
