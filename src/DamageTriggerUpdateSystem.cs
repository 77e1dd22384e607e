using System;
using Entitas;

/// <summary>
/// Runs DoUpdate on every entity carrying a DamageTrigger each frame.
/// </summary>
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
        // Only an exact Half pause value skips updates. Any other pause flags combination still
        // runs them.
        if(gameState.pause.flags == PauseFlags.Half)
        {
            return;
        }

        foreach(GameEntity e in activeDamageTriggers)
        {
            DamageTrigger trigger = e.damageTrigger.value;
            
            trigger.DoUpdate();
        }
    }
}
