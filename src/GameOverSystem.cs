/*
 * Sets the input state when the game-over component is added or removed in the game-state context.
 * A true value sets state None and restores every monster to full health. A false value sets state
 * World.
 */
using System.Collections.Generic;
using Entitas;

public class GameOverSystem : ReactiveSystem<GameStateEntity>
{
    InputContext inputContext;
    IGroup<GameEntity> monsters;

    public GameOverSystem(Contexts contexts) : base(contexts.gameState)
    {
        inputContext = contexts.input;
        monsters = contexts.game.GetGroup(GameMatcher.Monster);
    }

    protected override void Execute(List<GameStateEntity> entities)
    {
        foreach (var entity in entities)
        {
            if (entity.gameOver.value)
            {
                // Set clears the input-state stack, so any states pushed earlier are discarded
                // rather than restored later.
                inputContext.CreateInputStateCommand(InputStateCommand.Set, InputState.None);
                
                foreach (var monster in monsters)
                {
                    monster.ReplaceHealth(monster.GetMaxHealth());
                }
            }
            else
            {
                inputContext.CreateInputStateCommand(InputStateCommand.Set, InputState.World);
            }
        }
    }

    protected override bool Filter(GameStateEntity entity)
    {
        // Removal also triggers the collector, so entities that no longer have the component are
        // filtered out before Execute reads gameOver.
        return entity.hasGameOver;
    }

    protected override ICollector<GameStateEntity> GetTrigger(IContext<GameStateEntity> context)
    {
        return context.CreateCollector(GameStateMatcher.GameOver.AddedOrRemoved());
    }
}
