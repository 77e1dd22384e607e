/*
 * Combat-context component listing the units a source senses, indexed uniquely by that source.
 */
using System.Collections.Generic;
using Entitas;
using Entitas.CodeGeneration.Attributes;

[Combat]
public class SensorComponent : IComponent
{
	[PrimaryEntityIndex]
	public GameEntity source;
	public List<GameEntity> targets;
}
