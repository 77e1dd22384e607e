/*
 * Resolves each cast spell entity into spell hit entities in a single frame, then marks the spell
 * for cleanup. Friendly spells with a direct cast type hit the caster, the other player or both
 * without any overlap test. All other spells find targets by overlapping the spell's collider
 * against a hitbox layer chosen from friendliness and the caster's side. While the game is paused,
 * spells are discarded without creating hits.
 */
using Entitas;
using CatQuest.Data;
using UnityEngine;
using Entitas.Unity;

public class SpellCastSystem : IExecuteSystem
{
    readonly CombatContext combatContext;
    readonly GameStateContext stateContext;
    readonly IGroup<CombatEntity> entities;
    /// <summary>
    /// Reused overlap buffer. OverlapCollider fills at most its 16 slots, so any overlaps beyond
    /// that are not hit.
    /// </summary>
    readonly Collider2D[] results = new Collider2D[16];

    public SpellCastSystem(Contexts contexts)
    {
        combatContext = contexts.combat;
        stateContext = contexts.gameState;
        entities = combatContext.GetGroup(CombatMatcher.AllOf(CombatMatcher.Source, CombatMatcher.SpellData, CombatMatcher.Collider, CombatMatcher.SpellLevel));
    }

    public void Execute()
    {
        foreach (CombatEntity e in entities)
        {
            // Any nonzero pause flag discards the spell.
            if (stateContext.pause.flags != 0)
            {
                e.markedForCleanup = true;
                continue;
            }
            GameEntity source = e.source.value;
            SpellData spellData = e.spellData.data;
            Collider2D spellCollider = e.collider.value;
            int spellLevel = e.spellLevel.value;
            // spellCasterStats and spellPosition are not part of the group's matcher but are read
            // here, so every spell entity must carry them.
            SpellCasterStatsComponent casterStats = e.spellCasterStats;
            Vector3 position = e.spellPosition.value;
            if (spellData.directCastType != FriendlyDirectCastType.None && spellData.isFriendly)
            {
                if (source.isPlayerControlled)
                {
                    // Swaps ids 0 and 1 to find the other player; this lookup happens even for
                    // Self casts.
                    int playerId = source.playerId.value == 0 ? 1 : 0;
                    var otherTarget = Contexts.sharedInstance.game.GetEntityWithPlayerId(playerId);
                    switch (spellData.directCastType)
                    {
                        case FriendlyDirectCastType.Self:
                            // Direct hits use DamageType.None, which CreateHitVFXSystem shows no
                            // effect for on spell hits.
                            combatContext.CreateSpellHitEntity(source.position.value, source, source, spellData, spellLevel, casterStats, position, DamageType.None);
                            break;

                        case FriendlyDirectCastType.Other:
                            combatContext.CreateSpellHitEntity(otherTarget.position.value, source, otherTarget, spellData, spellLevel, casterStats, position, DamageType.None);
                            break;

                        case FriendlyDirectCastType.Both:
                            // Both: the other player is hit first, then the caster.
                            combatContext.CreateSpellHitEntity(otherTarget.position.value, source, otherTarget, spellData, spellLevel, casterStats, position, DamageType.None);
                            combatContext.CreateSpellHitEntity(source.position.value, source, source, spellData, spellLevel, casterStats, position, DamageType.None);
                            break;
                    }
                }
                else
                {
                    // A friendly direct spell from a non-player caster always targets the caster,
                    // whatever its cast type.
                    combatContext.CreateSpellHitEntity(source.position.value, source, source, spellData, spellLevel, casterStats, position, DamageType.None);
                }
                e.markedForCleanup = true;
            }
            else
            {
                int layerMask;
                // Friendly spells search the caster's own side and hostile spells the opposing
                // side. For example, a monster's hostile spell and a player's friendly spell both
                // overlap PlayerHitbox.
                if (spellData.isFriendly)
                    layerMask = source.isPlayerControlled ? Constants.LayerMask.PlayerHitbox : Constants.LayerMask.MonsterHitbox;
                else
                    layerMask = source.isPlayerControlled ? Constants.LayerMask.MonsterHitbox : Constants.LayerMask.PlayerHitbox;

                // useTriggers lets trigger colliders count as overlaps.
                var filter = new ContactFilter2D()
                {
                    layerMask = layerMask,
                    useLayerMask = true,
                    useTriggers = true,
                };

                int count = spellCollider.OverlapCollider(filter, results);
                for (int i = 0; i < count; i++)
                {
                    // Each overlapped hitbox must be linked to a GameEntity through the Entitas
                    // Unity entity link.
                    var target = results[i].gameObject.GetEntityLink().entity as GameEntity;
                    // Friendly spells skip Filter, so they also reach killed, damage-immune or
                    // AI-player units.
                    if (spellData.isFriendly || Filter(target))
                    {
                        DamageType dmgType = Utils.GetDamageType(e.spellData.data.elementalType, target);
                        // The hit is placed at the overlapped collider's transform, not at the
                        // spell's position.
                        combatContext.CreateSpellHitEntity(results[i].transform.position, source, target, spellData, spellLevel, casterStats, position, dmgType);
                    }
                }
                e.markedForCleanup = true;
            }
        }

    }

    /// <summary>
    /// Hostile spell targets must be alive, lack the CannotTakeDamage flag and not be AI players.
    /// </summary>
    public bool Filter(GameEntity entity)
    {
        return !entity.isKilled && !Utils.HasUnitFlag(entity.unitFlags.value, UnitFlags.CannotTakeDamage) && !entity.isAIPlayer;
    }
}
