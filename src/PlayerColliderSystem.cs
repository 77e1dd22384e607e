/*
 * Reacts when an entity gains a player id or gains or loses the AIPlayer flag. It turns the view's
 * player collider on for human players and off for AI players.
 */
using System.Collections.Generic;
using Entitas;


public class PlayerColliderSystem : ReactiveSystem<GameEntity> {
    public PlayerColliderSystem(Contexts contexts) : base(contexts.game) {
    }

    protected override void Execute(List<GameEntity> entities) {
        foreach (var e in entities) {
            if (e.hasUnitViewController) {
                e.unitViewController.value.SetPlayerColliderActive(!e.isAIPlayer);
            }
        }
    }

    protected override bool Filter(GameEntity entity) {
        // Every collected entity passes; those without a view controller are skipped in Execute.
        return true;
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context) {
        return context.CreateCollector<GameEntity>(
            GameMatcher.PlayerId.Added(),
            GameMatcher.AIPlayer.AddedOrRemoved()
        );
    }
}
