using CatQuest.Data;
using Entitas;
using Entitas.CodeGeneration.Attributes;

/*
 * This component signifies a quest that has subquests associated with it.
 */

[Quest]
public class QuestParentComponent : IComponent
{
    /// <summary>
    /// Indexed so the sub-quests of a given parent quest can be looked up.
    /// </summary>
    [EntityIndex]
    public QuestID questID;
}
