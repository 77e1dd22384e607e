/*
 * Flag marking a sub-quest, which QuestController loads and cancels itself.
 */
using Entitas;

[Quest]
public class SubQuestComponent : IComponent
{
}
