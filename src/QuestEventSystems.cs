/// <summary>
/// The event systems of the Quest context, ordered by priority, then by name.
/// </summary>
public sealed class QuestEventSystems : Feature {

    public QuestEventSystems(Contexts contexts) {
        Add(new QuestCompletedEventSystem(contexts)); // priority: 0
        Add(new QuestControllerStartedEventSystem(contexts)); // priority: 0
        Add(new QuestControllerStartedRemovedEventSystem(contexts)); // priority: 0
    }
}
