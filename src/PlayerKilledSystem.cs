/*
 * Reacts when a player-controlled unit with a view is killed. Outside two-player mode and game
 * over, when both cats have views and the FureverAlone mew-game flag is not set, a dead id-0 cat
 * with a living id-1 cat makes the two swap ids. Touch input is then cleared, the shared
 * isPlayer1Cat flag is toggled and combat mode carries over, so control moves to the surviving
 * cat. When that mew-game flag is set, both cats are instead flagged as not targetable.
 */
using System.Collections.Generic;
using Entitas;

public sealed class PlayerKilledSystem : ReactiveSystem<GameEntity>
{
    public PlayerKilledSystem(Contexts contexts) : base(contexts.game)
    {
        inputContext = contexts.input;
        gameStateContext = contexts.gameState;
        gameContext = contexts.game;
    }

    protected override void Execute(List<GameEntity> entities)
    {
        foreach (var entity in entities)
        {
            // Both cats are looked up by the fixed ids 0 and 1 for every collected entity,
            // whichever cat died, so both ids must exist.
            var player = gameContext.GetEntityWithPlayerId(0);
            var cat2 = gameContext.GetEntityWithPlayerId(1);
            var isAIGame = gameStateContext.isMewGame &&
                           gameStateContext.mewGameFlags.value.HasFlag(MewGameFlags.FureverAlone);
            var isTwoPlayerGame = gameStateContext.gameMode.value == GameMode.TwoPlayer;

            // Both cats need views; two-player, game over and solo mew games keep their
            // ids.
            if (!isTwoPlayerGame && !gameStateContext.gameOver.value && player.hasUnitViewController && cat2.hasUnitViewController && !isAIGame)
            {
                if (player.isKilled && !cat2.isKilled)
                {
                    // Both ids are removed before either is re-added because the two entities
                    // exchange the values 0 and 1.
                    player.RemovePlayerId();
                    cat2.RemovePlayerId();

                    player.AddPlayerId(1);
                    cat2.AddPlayerId(0);
                    inputContext.ClearTouchInput();
                    Contexts.sharedInstance.gameState.isPlayer1Cat = !Contexts.sharedInstance.gameState.isPlayer1Cat;

                    // The surviving cat, now id 0, takes over the dead cat's combat mode so the
                    // mode does not change at the moment of switching.
                    cat2.isInCombatMode = player.isInCombatMode;
                }
            }

            // This runs whenever the FureverAlone mew-game flag is set, regardless of game mode or
            // game over.
            if (isAIGame)
            {
                player.unitFlags.value = Utils.SetUnitFlag(player.unitFlags.value, UnitFlags.CannotBeTargeted);
                cat2.unitFlags.value = Utils.SetUnitFlag(cat2.unitFlags.value, UnitFlags.CannotBeTargeted);
            }
        }
    }

    protected override bool Filter(GameEntity entity)
    {
        return entity.hasUnitViewController && entity.isKilled && entity.isPlayerControlled;
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
    {
        return context.CreateCollector(GameMatcher.AllOf(GameMatcher.UnitViewController, GameMatcher.Killed, GameMatcher.PlayerControlled));
    }

    private InputContext inputContext;
    private readonly GameStateContext gameStateContext;
    readonly GameContext gameContext;
}
