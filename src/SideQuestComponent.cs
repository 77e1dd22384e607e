/*
 * Flag component marking a quest entity as a side quest.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Quest]
public class SideQuestComponent : IComponent
{
}
