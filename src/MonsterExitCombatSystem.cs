/*
 * Clears a monster's AI target when it leaves combat mode, or when an entity becomes a monster
 * while not in combat.
 */
using System.Collections.Generic;
using Entitas;

public class MonsterExitCombatSystem : ReactiveSystem<GameEntity>
{
	public MonsterExitCombatSystem(Contexts contexts) : base(contexts.game) { }

	protected override void Execute(List<GameEntity> entities)
	{
		foreach (GameEntity e in entities)
		{
			e.aIState.target = null;
		}
	}
	
	protected override bool Filter(GameEntity entity) => entity.isMonster && !entity.isInCombatMode;

	/// <summary>
	/// Collects on Monster added or InCombatMode removed, and the filter keeps only monsters that
	/// are not in combat.
	/// </summary>
	protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context) =>
		context.CreateCollector(GameMatcher.Monster.Added(), GameMatcher.InCombatMode.Removed());
}
