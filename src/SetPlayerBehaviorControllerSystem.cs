/*
 * Gives player 0 the player behavior tree when it gains or replaces a player id while input is in
 * touch mode; other players and keyboard mode are left unchanged.
 */
using System.Collections.Generic;
using Entitas;

public class SetPlayerBehaviorControllerSystem : ReactiveSystem<GameEntity>
{
	private Contexts contexts;

	public SetPlayerBehaviorControllerSystem(Contexts contexts) : base(contexts.game)
	{
		this.contexts = contexts;
	}

	protected override void Execute(List<GameEntity> entities)
	{
		foreach (GameEntity e in entities)
		{
			// Requires the unique input system type to be set before any player id appears.
			if (contexts.input.inputSystemType.value == InputSystemType.Touch && e.playerId.value == 0)
			{
				e.ReplaceAIBehavior(contexts.config.gameConfig.value.playerBehaviour);
			}
		}
	}
	
	protected override bool Filter(GameEntity entity) => entity.hasPlayerId;

	protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context) =>
		context.CreateCollector(GameMatcher.AllOf(GameMatcher.PlayerId));
}
