using UnityEngine;
using Entitas;

public class SpikeTrapUpdateSystem : IExecuteSystem
{
    private GameContext game;
    private GameStateContext gameState;
    private IGroup<GameEntity> activeTraps;

    public SpikeTrapUpdateSystem(Contexts contexts)
    {
        game = contexts.game;
        gameState = contexts.gameState;
        activeTraps = game.GetGroup(GameMatcher.SpikeTrap);
    }

    public void Execute()
    {
        
        // Only the exact Half value stops traps; any other pause value, including a combination
        // with Half, still lets them update.
        if (gameState.pause.flags == PauseFlags.Half)
        {
            return;
        }
        foreach(GameEntity e in activeTraps)
        {
            e.spikeTrap.value.DoUpdate();
        }
    }
}
