/*
 * Data-less flag component for Game context entities, generated as a boolean property.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Game]
public class AIPlayerComponent : IComponent
{}
