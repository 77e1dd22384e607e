/*
 * Flag in game and world grid contexts, raising self-targeted Entitas events.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Game, WorldGrid, Event(EventTarget.Self)]
public class ActiveComponent : IComponent { }
