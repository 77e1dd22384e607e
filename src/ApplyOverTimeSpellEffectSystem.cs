using System.Collections.Generic;
using CatQuest.Data;
using Entitas;

/// <summary>
/// Runs each timed spell effect. Stat, flag and scale effects are applied once through an instant
/// effect and undone on cleanup. Damage, heal, knockback, life steal and spell cast effects spawn a
/// fresh single effect on each tick.
/// </summary>
public class ApplyOverTimeSpellEffectSystem : IExecuteSystem {
    private CombatContext combatContext;
    private IGroup<CombatEntity> entities;

    public ApplyOverTimeSpellEffectSystem(Contexts contexts) {
        combatContext = contexts.combat;
        entities = combatContext.GetGroup(CombatMatcher.AllOf(CombatMatcher.SpellOverTimeEffect));
    }

    public void Execute() {
        foreach (CombatEntity spellEffectEntity in entities) {
            // An entity already flagged for removal only needs its undo to finish, so it skips the
            // tick logic.
            if (spellEffectEntity.isSpellRemoveEffect) {
                CleanupActiveEffect(spellEffectEntity);
                continue;
            }

            GameEntity source = spellEffectEntity.source.value;
            GameEntity target = spellEffectEntity.target.value;
            OverTimeEffect overTimeEffect =  spellEffectEntity.spellOverTimeEffect.value;
            SpellEffectType effectType = overTimeEffect.effect.effectType;
            SpellCasterStatsComponent spellCasterStats = spellEffectEntity.spellCasterStats;
            //We must catch if the spells dees before the overtime spells finish so that we must "remove" the 
            //buffs this spell effect has given to the player. This is to ensure that if the spell dies
            //in the middle of the overtime effect that the effects it applies are removed properly.
            //we just stop the effect loop while also remove active effects since we have already buffed 
            //the target so we need to cleanup the buses
            if (!target.hasHealth || target.isKilled || target.isDespawned) {
                // A dead target ends every effect; CleanupActiveEffect leaves the per-target stack
                // alone for area effects, which do not go through it.
                CleanupActiveEffect(spellEffectEntity, true);
                continue;
            }
            
            float timeToUpdate = 0;
            
            // Ticks fire when the remaining timer drops to the start of the next tick slot. With a
            // duration of 3 and 3 ticks, tickTime is 1, so the first tick fires at remaining time
            // 2, then 1, then 0.
            if (spellEffectEntity.hasSpellTicks) {
                //we need to check always what is our next valid alert
                float tickTime = overTimeEffect.duration / spellEffectEntity.spellTicks.value;
                timeToUpdate = (spellEffectEntity.spellTicks.remainingTicks-1) * tickTime;
            }
            // Persistent effects are handed to ApplySpellEffectSystem as an instant effect on the
            // first frame only. Re-adding them each frame would stack the buff again.
            if (!spellEffectEntity.isSpellEffectProcessed) {//spell was not processed yet
                if (effectType == SpellEffectType.Stat_Mod || 
                    effectType == SpellEffectType.SpellFlag ||
                    effectType == SpellEffectType.UnitScale ||
                    effectType == SpellEffectType.UnitFlag) {
                    spellEffectEntity.AddSpellInstantEffect(
                        overTimeEffect.effect);
                }
                
                spellEffectEntity.isSpellEffectProcessed = true;
            }
            //we for sure consumed de instant effect, remove it.
            else if (spellEffectEntity.hasSpellInstantEffect) {//needed while cleaning the spells beforehand
                spellEffectEntity.RemoveSpellInstantEffect();
            }
            
            bool shouldRemove = false;

            if (spellEffectEntity.timer.remainingTime <= timeToUpdate) {

                if (spellEffectEntity.hasSpellTicks) {
                    spellEffectEntity.spellTicks.remainingTicks -=1;//we are done with the tick
                    if (spellEffectEntity.spellTicks.remainingTicks <= 0) {
                        shouldRemove = true;
                    }
                }
                else {
                    shouldRemove = true;
                }
                
                // The tick is already counted and removal decided before this check, so a paused
                // or game-over frame skips the effect without replaying it later. It also skips
                // the cleanup below for that frame.
                if(Contexts.sharedInstance.gameState.pause.flags == PauseFlags.Half || 
                   Contexts.sharedInstance.gameState.gameOver.value) {
                    continue;
                }
                
                switch (effectType) {
                    case SpellEffectType.Damage:
                    case SpellEffectType.Heal:
                    case SpellEffectType.Knockback:
                    case SpellEffectType.LifeSteal:
                    case SpellEffectType.SpellCast:
                        //we just need to create another entity and process in another system
                        //so that we can share this same instant spell effect system with other processes.
                        //we create a completely new spell effect entity with the same value
                        combatContext.CreateSingleSpellEffect(target, source, overTimeEffect.effect, 
                            spellEffectEntity.spellData.data, spellEffectEntity.spellLevel.value, spellCasterStats, spellEffectEntity.spellPosition.value);
                        break;
                }   
            }

            if (shouldRemove) {
                CleanupActiveEffect(spellEffectEntity);
            }
        }
    }
    
    
    /// <summary>
    /// Marks the entity for cleanup. For persistent effect types it re-adds the instant effect with
    /// isSpellRemoveEffect set, so ApplySpellEffectSystem undoes the stat, flag or scale. A target
    /// with no health on death gets no undo at all.
    /// </summary>
    private void CleanupActiveEffect(CombatEntity e, bool death = false) {
        e.markedForCleanup = true;
        if (death) {
            if (!e.target.value.hasHealth) {
                if (e.hasSpellInstantEffect) {
                    e.RemoveSpellInstantEffect();
                }
                return;
            }
        }
        
        InstantEffect instantEffect = e.spellOverTimeEffect.value.effect;
        SpellEffectType effectType = instantEffect.effectType;
        e.isSpellRemoveEffect = true;
        if (effectType == SpellEffectType.Stat_Mod ||
            effectType == SpellEffectType.SpellFlag ||
            effectType == SpellEffectType.UnitScale || 
            effectType == SpellEffectType.UnitFlag) {
            e.ReplaceSpellInstantEffect(instantEffect);   
            e.isSpellRemoveEffect = true;
            if (!e.isSpellAreaEffect) {
                RemoveEffectFromStack(e);
            }
        } 
    }

    /// <summary>
    /// Removes a given overtime effect from the stack entry at the given target.
    /// We must match by overtimeeffect entity. if the spell is the same,but the entities are
    /// different we are not able to remove the buff since the buff might be still active.
    /// </summary>
    private void RemoveEffectFromStack(CombatEntity e) {
        GameEntity target = e.target.value;
        OverTimeEffect overTimeEffect = e.spellOverTimeEffect.value;
        CombatEntity stackEntity = combatContext.GetEntityWithSpellStatusStack(target);
        
        if (stackEntity == null) {
            return;
        }

        SpellStatusStackEntry entryToRemove = null;
        foreach (SpellStatusStackEntry entry in stackEntity.spellStatusStack.entries) {
            if (entry.overTimeEffect == overTimeEffect) {
                entryToRemove = entry;
                break;
            }
        }

        // If no entry matches, entryToRemove stays null. List.Remove(null) then returns false and
        // the list is left unchanged.
        stackEntity.spellStatusStack.entries.Remove(entryToRemove);
        target.ReplaceSpellStatusRef(stackEntity.spellStatusStack.entries);
        ScriptingUtils.RemoveSpellEffectTint(target,overTimeEffect);

        // The stack entity is only cleaned up once its last entry is gone.
        if (stackEntity.spellStatusStack.entries.Count == 0) {
            stackEntity.markedForCleanup = true;
        }
    }
}
