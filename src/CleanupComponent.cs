/*
 * Flag shared by the Game, Combat and GUI contexts; FlagPrefix replaces the generated flag prefix
 * with markedFor.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Game, Combat]
[FlagPrefix("markedFor")]
[GUI]
public sealed class CleanupComponent : IComponent { }
