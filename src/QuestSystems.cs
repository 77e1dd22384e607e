/*
 * Builds the quest feature tree and drives it from a MonoBehaviour. QuestSystems runs the logic
 * systems and then the event systems; the view and view-controller features add nothing. On Start,
 * QuestSystemsRunner builds and initializes the systems, which creates the quest entities before
 * any lookup. It then attaches each child QuestController to its quest entity and spawns the child
 * NPC spawners with no fade. Update executes the systems every frame.
 */
using CatQuest.Data;
using Entitas;
using UnityEngine;

public class QuestSystems : Feature
{
    public QuestSystems(Contexts contexts)
    {
        Add(new QuestLogicSystems(contexts));
        Add(new QuestEventSystems(contexts));
    }
}

public class QuestLogicSystems : Feature
{
    public QuestLogicSystems(Contexts contexts)
    {
        Add(new InitializeQuestSystem(contexts));
        Add(new ProcessQuestCommandSystem(contexts));
        Add(new UpdateQuestControllerSystem(contexts));
    }
}

public class QuestViewSystems : Feature
{
    public QuestViewSystems(Contexts contexts)
    {
    }
}

public class QuestViewControllerSystems : Feature
{
    public QuestViewControllerSystems(Contexts contexts)
    {
    }
}

public class QuestSystemsRunner : MonoBehaviour
{
    public QuestSystems systems;

    void Start()
    {
        Debug.Log("QuestSystemsRunner::Start");
        systems = new QuestSystems(Contexts.sharedInstance);
        // Must run before the lookups below, because InitializeQuestSystem creates the quest
        // entities they fetch.
        systems.Initialize();

        // manage quest controllers
        var controllers = GetComponentsInChildren<QuestController>();
        for(int i = 0; i < controllers.Length; i++)
        {
            var c = controllers[i];
            var e = Contexts.sharedInstance.quest.GetEntityWithQuestID(c.questID);
            e.AddQuestController(c);
        }

        // manage spawners
        var spawners = GetComponentsInChildren<NPCSpawner>();
        for(int i = 0; i < spawners.Length; i++)
        {
            var s = spawners[i];
            s.Spawn(0);
        }
    }

    void Update()
    {
        systems.Execute();
    }
}
