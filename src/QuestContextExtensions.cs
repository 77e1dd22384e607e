/*
 * Creates one quest entity per QuestID and issues start, abandon and complete commands to it by
 * looking it up by ID. It also links a game entity to a quest under an FSM variable name. The
 * command helpers need CreateQuest to have run for that ID first.
 */
using System.Collections.Generic;
using CatQuest.Data;

/// <summary>
/// Extension methods for the Quest Context.
/// </summary>
public static class QuestContextExtensions
{
    public static QuestEntity CreateQuest(this QuestContext context, QuestID questID)
    {
        var entity = context.CreateEntity();
        entity.AddQuestID(questID);
        entity.isMainQuest = questID.isMainQuest;
        entity.isSideQuest = questID.isSideQuest;
        // Quest state starts with a null first field and a new empty list.
        entity.AddQuestState(null, new List<string>());
        return entity;
    }

    public static QuestEntity StartQuest(this QuestContext context, QuestID questID)
    {
        var entity = context.GetEntityWithQuestID(questID);
        // Fails if no entity has this ID, or if that entity already holds a quest command, since
        // Add throws on an existing component.
        entity.AddQuestCommand(QuestCommand.Start);
        return entity;
    }

    public static QuestEntity AbandonQuest(this QuestContext context, QuestID questID)
    {
        var entity = context.GetEntityWithQuestID(questID);
        entity.AddQuestCommand(QuestCommand.Abandon);
        return entity;
    }

    public static QuestEntity CompleteQuest(this QuestContext context, QuestID questID)
    {
        var entity = context.GetEntityWithQuestID(questID);
        entity.AddQuestCommand(QuestCommand.Complete);
        return entity;
    }

    public static QuestEntity CreateQuestUnit(this QuestContext context, string fsmVariableName, QuestID questID, GameEntity gameEntity)
    {
        var entity = context.CreateEntity();
        entity.AddQuestUnit(fsmVariableName, questID, gameEntity);
        return entity;
    }
}
