/*
 * Defines Entitas components for quest state. The attributes choose the context each one lives in,
 * and Unique limits it to one instance. Event(Self) generates the per-entity listener interfaces,
 * such as the ones QuestBookkeeper implements.
 */
using CatQuest.Data;
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Game]
public class ActiveForQuestComponent : IComponent
{
}

/// <summary>
/// The Event(Self) attribute produces AddCurrentQuestListener and the OnCurrentQuest callback.
/// </summary>
[GameState, Unique, Event(EventTarget.Self)]
public class CurrentQuestComponent : IComponent
{
    public QuestID questID;
}

[Quest, Unique]
public class FinalQuestCompletedComponent : IComponent
{
}

[Game]
public class HideMonsterTrackerComponent : IComponent
{
}

[Quest]
public class MainQuestComponent : IComponent
{
}

[GameState, Unique, Event(EventTarget.Self)]
public class NextQuestComponent : IComponent
{
    public QuestID questID;
}

[Game]
public class OptionalComponent : IComponent
{
}

[Quest, Event(EventTarget.Self)]
public class QuestCompletedComponent : IComponent
{
}

[Quest]
public class QuestIDComponent : IComponent
{
    /// <summary>
    /// The primary index provides GetEntityWithQuestID and allows only one quest entity per
    /// QuestID.
    /// </summary>
    [PrimaryEntityIndex]
    public QuestID value;
}
