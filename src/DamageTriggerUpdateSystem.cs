/*
 * Each frame, calls DoUpdate on the DamageTrigger of every entity that has one, unless the game
 * state holds the Half pause flag.
 */
using System;
using Entitas;

public class DamageTriggerUpdateSystem : IExecuteSystem
{
	GameContext game;
    GameStateContext gameState;

	IGroup<GameEntity> activeDamageTriggers;

	public DamageTriggerUpdateSystem(Contexts contexts)
	{
		game = contexts.game;
        gameState = contexts.gameState;
        activeDamageTriggers = game.GetGroup(GameMatcher.DamageTrigger);
	}

    public void Execute()
    {
        // Any pause that holds Half, a full pause too, skips updates.
        if(gameState.HasPauseFlag(PauseFlags.Half))
        {
            return;
        }

        foreach(GameEntity e in activeDamageTriggers)
        {
            DamageTrigger trigger = e.damageTrigger.value;
            
            // The update logic lives in the DamageTrigger object; this system only decides when it
            // runs.
            trigger.DoUpdate();
        }
    }
}
