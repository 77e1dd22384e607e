using System.Collections.Generic;
using Entitas;
using BehaviorDesigner.Runtime;

public class SetPlayerBehaviorControllerForInputTypeSystem : ReactiveSystem<InputEntity>
{
	private Contexts contexts;

	public SetPlayerBehaviorControllerForInputTypeSystem(Contexts contexts) : base(contexts.input)
	{
		this.contexts = contexts;
	}

	protected override void Execute(List<InputEntity> entities)
	{
		foreach (InputEntity e in entities)
		{
			// Player behavior has two scenarios
			// 1. Keyboard - the playerentity doesn't have a playerBehaviorItem
			// 2. Touch - the playerEntity does have a playerBehaviorItem
			//		a.Touch - there is a movement input entity so the playerBehaviorItem default summary plays
			//		b.Touch - a specified ability is input so the playerBehaviorItem override fires

			bool isTouch = contexts.input.inputSystemType.value == InputSystemType.Touch;
			// Player 0 must exist, otherwise the lookup is null and this throws.
			GameEntity player = contexts.game.GetEntityWithPlayerId(0);

			if (isTouch)
			{
				// Replace also adds the behaviour when the player has none yet.
				player.ReplaceAIBehavior(contexts.config.gameConfig.value.playerBehaviour);
			}
			else
			{
				// always remove if we're keyboard mode
				if (player.hasAIBehavior)
				{
					player.RemoveAIBehavior();
				}
			}
		}
	}
	
	protected override bool Filter(InputEntity entity) => entity.hasInputSystemType;

	protected override ICollector<InputEntity> GetTrigger(IContext<InputEntity> context) =>
		context.CreateCollector(InputMatcher.AllOf(InputMatcher.InputSystemType));
}
