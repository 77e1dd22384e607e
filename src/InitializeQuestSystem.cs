/*
 * Sets the quest context's isFinalQuestCompleted flag to false on construction, then calls
 * CreateQuest on Initialize for each QuestDatabase entry.
 */
using CatQuest.Data;
using Entitas;

public class InitializeQuestSystem : IInitializeSystem
{
    Contexts contexts;

    public InitializeQuestSystem(Contexts contexts)
    {
        this.contexts = contexts;

        contexts.quest.isFinalQuestCompleted = false;
    }

    public void Initialize()
    {
        foreach(var id in QuestDatabase.Instance.entries)
            contexts.quest.CreateQuest(id);
    }
}
