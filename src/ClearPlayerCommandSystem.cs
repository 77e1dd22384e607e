/*
 * At cleanup, removes the interact, attack and roll commands from player-controlled entities once
 * the current time passes each command's lifetime, which is read as an absolute time.
 */
using Entitas;
using UnityEngine;

public class ClearPlayerCommandSystem : ICleanupSystem
{
    readonly FrameworkContext frameworkContext;
    readonly IGroup<GameEntity> group;
    
    public ClearPlayerCommandSystem(Contexts contexts) {
        frameworkContext = contexts.framework;
        group = contexts.game.GetGroup(GameMatcher.PlayerControlled);
    }
    
    public void Cleanup() {

        float time = frameworkContext.timeService.value.time;
        foreach (var e in group)
        {
            // The test is strictly greater, so a command whose lifetime equals the current time
            // survives this frame.
            if (e.hasInteractCommand && time > e.interactCommand.lifetime)
            {
                e.RemoveInteractCommand();
            }

            if(e.hasAttackCommand && time > e.attackCommand.lifetime)
            {
                e.RemoveAttackCommand();
            }

            if(e.hasRollCommand && time > e.rollCommand.lifetime)
            {
                e.RemoveRollCommand();
            }
        }
    }
}
