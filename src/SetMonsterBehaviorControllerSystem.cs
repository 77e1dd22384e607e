using System.Collections.Generic;
using Entitas;
using BehaviorDesigner.Runtime;

public class SetMonsterBehaviorControllerSystem : ReactiveSystem<GameEntity>
{
	private Contexts contexts;

	public SetMonsterBehaviorControllerSystem(Contexts contexts) : base(contexts.game)
	{
		this.contexts = contexts;
	}

	protected override void Execute(List<GameEntity> entities)
	{
		foreach (GameEntity e in entities)
		{
			// Uses Add rather than Replace, so the entity must not already hold an AIBehavior when
			// this runs.
			e.AddAIBehavior(contexts.config.gameConfig.value.monsterBehaviour);
		}
	}
	
	protected override bool Filter(GameEntity entity) => true;

	protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context) =>
		context.CreateCollector(GameMatcher.AllOf(GameMatcher.Monster, GameMatcher.UnitViewController));
}
