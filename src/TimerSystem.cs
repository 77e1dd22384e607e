/*
 * Counts down timers on game and combat entities by Unity's frame time, only while a timer's
 * update flag is set. TimerComplete is flagged once the remaining time reaches zero or below.
 */
using Entitas;
using UnityEngine;

public class TimerSystem : IExecuteSystem
{
    readonly IGroup<GameEntity> gameEntities;
    readonly IGroup<CombatEntity> combatEntities;

    public TimerSystem(Contexts contexts)
    {
        gameEntities = contexts.game.GetGroup(GameMatcher.Timer);
        combatEntities = contexts.combat.GetGroup(CombatMatcher.Timer);
    }

    public void Execute()
    {
        foreach (var e in gameEntities)
        {
            if (e.timer.update)
            {
                e.timer.remainingTime -= Time.deltaTime;
                // The flag is recomputed on each tick, so raising remainingTime above zero clears
                // it again. Remaining time can keep going negative.
                e.isTimerComplete = e.timer.remainingTime <= 0;
            }
        }

        foreach (var e in combatEntities)
        {
            if (e.timer.update)
            {
                e.timer.remainingTime -= Time.deltaTime;
                e.isTimerComplete = e.timer.remainingTime <= 0;
            }
        }
    }
}
