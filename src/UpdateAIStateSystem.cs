/*
 * Runs the AI for each active monster in combat mode each frame, unless monster AI is paused. It
 * decays each monster's threat towards both players and clears threat toward a killed player. It
 * then picks a target: the higher-threat player if sensed and allowed, or else a random sensed
 * target. It also drops targets that are no longer valid, casts spells whose timers run out while
 * a target is held, and counts down the roll timer.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Entitas;

public class UpdateAIStateSystem : IExecuteSystem
{
    readonly FrameworkContext frameworkContext;
    readonly GameContext gameContext;
    GameStateContext gameStateContext;
    readonly IGroup<GameEntity> group;

    /// <summary>
    /// A single timer is shared by all monsters and advanced by deltaTime once per monster in the
    /// loop, so the decay rate depends on how many monsters are in the group.
    /// </summary>
    float elapsedTime;
    /// <summary>
    /// With a decay of 1 every 0.5 seconds, a threat of 3 falls to 2, then 1, then stays at 0.
    /// </summary>
    int threatDecay = 1;
    float threatDecayInterval = 0.5f;

    List<GameEntity> targetablePlayers = new List<GameEntity>();

    public UpdateAIStateSystem(Contexts contexts)
    {
        this.frameworkContext = contexts.framework;
        this.gameContext = contexts.game;
        this.gameStateContext = contexts.gameState;
        this.group = contexts.game.GetGroup(GameMatcher.AllOf(GameMatcher.Monster, GameMatcher.Active, GameMatcher.InCombatMode));
    }

    public void Execute()
    {
        if (gameStateContext.HasPauseFlag(PauseFlags.MonsterAI))
            return;
        
        var player1 = gameContext.GetEntityWithPlayerId(0);
        var player2 = gameContext.GetEntityWithPlayerId(1);
        float deltaTime = frameworkContext.timeService.value.deltaTime;

        foreach (var e in group)
        {
            var aiState = e.aIState;
            // Each monster must have a sensor entity in the combat context, or this lookup fails.
            var sensor = Contexts.sharedInstance.combat.GetEntityWithSensor(e).sensor;
            
            if (elapsedTime > threatDecayInterval)
            {
                aiState.p1threat = Mathf.Max(aiState.p1threat - threatDecay, 0);
                aiState.p2threat = Mathf.Max(aiState.p2threat - threatDecay, 0);

                // Subtracting the interval instead of zeroing keeps any leftover time for the next
                // decay step.
                elapsedTime -= threatDecayInterval;
            }

            elapsedTime += deltaTime;
           
            // A killed player's threat is zeroed every frame, so it cannot win the comparison
            // below.
            aiState.p1threat = player1.isKilled ? 0 : aiState.p1threat;
            aiState.p2threat = player2.isKilled ? 0 : aiState.p2threat;
            

            // Strictly higher threat is needed; on a tie neither branch runs and the previous
            // target stays.
            if (aiState.p1threat > aiState.p2threat)
            {
                // The winning player is used only if the sensor sees it and, for an AI companion,
                // only if this monster may target companions; otherwise the target is cleared for
                // the random pick below.
                var targetable = sensor.targets.IndexOf(player1) >= 0 && !(player1.isAIPlayer && e.unit.data.unitConstraints.HasUnitConstraint(UnitConstraints.CannotTargetCompanion));
                aiState.target = targetable ? player1 : null;
            }
            
            if (aiState.p2threat > aiState.p1threat)
            {
                var targetable = sensor.targets.IndexOf(player2) >= 0 && !(player2.isAIPlayer && e.unit.data.unitConstraints.HasUnitConstraint(UnitConstraints.CannotTargetCompanion));
                aiState.target = targetable ? player2 : null;
            }

            // With no threat-based target, a random sensed target is picked from those that pass
            // the companion rule; if none pass, the target stays null.
            if (aiState.target == null && sensor.targets.Count > 0)
            {
                targetablePlayers.Clear();
                foreach (var target in sensor.targets)
                {
                    if (!(target.isAIPlayer && e.unit.data.unitConstraints.HasUnitConstraint(UnitConstraints.CannotTargetCompanion)))
                    {
                        targetablePlayers.Add(target);
                    }
                }
                
                if (targetablePlayers.Count > 0)
                {
                    // Random.Range with integers excludes the upper bound, so any index from 0 to
                    // Count - 1 can be picked.
                    aiState.target = targetablePlayers[UnityEngine.Random.Range(0, targetablePlayers.Count)];
                }
            }
            
            if (aiState.target != null)
            {
                // A target chosen above can still be cleared here in the same frame, for example
                // if it carries the CannotBeTargeted flag.
                if (aiState.target.isKilled ||
                    aiState.target.isDespawned ||
                    !sensor.targets.Contains(aiState.target) ||
                     (aiState.target.unitFlags.value.HasUnitFlag(UnitFlags.CannotBeTargeted)))
                {
                    aiState.target = null;
                }
            }

            
            for (int i = 0; i < e.unit.data.castSpells.Count; i++)
            {
                // castTimers is indexed in step with castSpells, so it must hold at least as many
                // entries.
                aiState.castTimers[i] = Mathf.Max(aiState.castTimers[i] - deltaTime, 0f);

                // A spell fires only when its timer has reached zero and a target is held; without
                // a target the timer waits at zero.
                if (aiState.castTimers[i] <= 0 && aiState.target != null)
                {
                    var spell = e.unit.data.castSpells[i];
                    
                    Contexts.sharedInstance.combat.CreateSpellCommand(e, spell.spell, spell.level, 0);
                    
                    // The timer restarts from the spell's interval, so a spell with interval 3
                    // fires at most once every 3 seconds.
                    aiState.castTimers[i] = spell.interval;
                }
            }

            if (e.isInCombatMode)
            {
                aiState.rollTimer = Mathf.Max(aiState.rollTimer - deltaTime, 0f);
            }
        }
    }
}
