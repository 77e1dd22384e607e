/*
 * Advances every spike trap once per Execute by calling its DoUpdate, unless the game state holds
 * the Half pause flag, in which case no trap updates that frame.
 */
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
        
        // Any pause that holds Half, a full pause too, stops traps.
        if (gameState.HasPauseFlag(PauseFlags.Half))
        {
            return;
        }
        foreach(GameEntity e in activeTraps)
        {
            e.spikeTrap.value.DoUpdate();
        }
    }
}
