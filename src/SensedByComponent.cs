/*
 * Combat-context component listing the units that sense a target, indexed uniquely by that target.
 */
using System.Collections.Generic;
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Combat]
public class SensedByComponent : IComponent
{
	[PrimaryEntityIndex]
	public GameEntity target;
	public List<GameEntity> sources;
}
