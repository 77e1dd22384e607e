/*
 * Ties a game entity to a quest, uniquely indexed by FSM variable name.
 */
using CatQuest.Data;
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Quest]
public class QuestUnitComponent : IComponent
{
    [PrimaryEntityIndex]
    public string fsmVariableName;

    [EntityIndex]
    public QuestID questID;
    public GameEntity entity;
}
