/*
 * Flag marking a quest as started, read by QuestGiver's visibility check.
 */
using Entitas;

[Quest]
public class QuestStartedComponent : IComponent
{
}
