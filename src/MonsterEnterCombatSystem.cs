/*
 * When a monster enters combat mode, gives its AI state a random roll timer between 4 and 8.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;

public class MonsterEnterCombatSystem : ReactiveSystem<GameEntity>
{
	public MonsterEnterCombatSystem(Contexts contexts) : base(contexts.game) { }

	protected override void Execute(List<GameEntity> entities)
	{
		foreach (GameEntity e in entities)
		{
			// Random.Range with float arguments returns a value from 4 to 8 inclusive, so each
			// monster starts with its own timer.
			e.aIState.rollTimer = UnityEngine.Random.Range(4f, 8f);
		}
	}
	
	protected override bool Filter(GameEntity entity) => entity.isMonster && entity.isInCombatMode;

	protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context) =>
		context.CreateCollector(GameMatcher.AllOf(GameMatcher.Monster, GameMatcher.InCombatMode));
}
