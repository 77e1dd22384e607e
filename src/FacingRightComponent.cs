/*
 * Data-less Game flag; FlagPrefix changes its generated property prefix to Was.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Game]
[FlagPrefix("Was")]
public sealed class FacingRightComponent: IComponent {}
