/*
 * Adds threat to a monster's AI state when a player-controlled unit hits it with an attack, spell,
 * projectile or dash attack. Player 0 always adds 2. Player 1 adds 1 if it is an AI companion and
 * 2 otherwise. The threat is read and decayed by the AI state system to choose targets.
 */
using System.Collections.Generic;
using UnityEngine;
using Entitas;

public class UpdateAIThreatSystem : ReactiveSystem<CombatEntity>
{
    public UpdateAIThreatSystem(Contexts contexts) : base(contexts.combat)
    {
        
    }

    protected override void Execute(List<CombatEntity> entities)
    {
        foreach (var e in entities)
        {
            // Filter has already checked that the source is player controlled, so its player id
            // can be read here.
            var source = e.source.value;
            var target = e.target.value;
            
            if (target.hasAIState)
            {
                // For example, if player 0 hits once and the companion hits twice, both threats
                // reach 2 and tie.
                if (source.playerId.value == 0)
                {
                    target.aIState.p1threat += 2;
                }

                if (source.playerId.value == 1)
                {
                    // With an AI-run player 1, the human player's hits count double, so monsters
                    // lean toward player 0.
                    target.aIState.p2threat += (source.isAIPlayer) ? 1 : 2;
                }
            }
        }
    }

    protected override bool Filter(CombatEntity entity)
    {
        if (entity.hasSource && entity.hasTarget)
        {
            // Hits from units that are not player controlled never add threat.
            return (entity.isAttackHit || entity.isSpellHit || entity.isProjectileHit || entity.isDashAttackHit) &&
                   entity.source.value.isPlayerControlled;
        }

        return false;
    }

    protected override ICollector<CombatEntity> GetTrigger(IContext<CombatEntity> context)
    {
        return context.CreateCollector(
            CombatMatcher.AllOf(CombatMatcher.Source, CombatMatcher.Target)
                .AnyOf(CombatMatcher.AttackHit, CombatMatcher.SpellHit, CombatMatcher.ProjectileHit, CombatMatcher.DashAttackHit));
    }
}
