/*
 * Quest FSM's current state name plus past states, oldest first.
 */
using System.Collections.Generic;
using Entitas;

[Quest]
public class QuestStateComponent : IComponent
{
    public string current;
    public List<string> history;
}
