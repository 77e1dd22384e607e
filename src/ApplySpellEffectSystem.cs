/*
 * Takes every combat entity that has a target, a source and a pending instant effect, and turns it
 * into its result. Damage, heal, knockback, mana share, life steal, chained spell casts and mana
 * regeneration are handled at once in the main loop. Stat mods, spell flags, unit scale and unit
 * flags are collected and then applied or reverted in a second pass after everything else. Damage
 * and heal change no health here; they are emitted as new combat entities. One-shot entities are
 * marked for cleanup, while entities that also hold an over-time effect stay alive for
 * ApplyOverTimeSpellEffectSystem. Hit sounds are gathered as flags during the frame and played
 * once at the end.
 */
using System.Collections.Generic;
using CatQuest.Data;
using Entitas;
using UnityEngine;
using CatQuest;

public sealed class ApplySpellEffectSystem : IExecuteSystem {
    private readonly CombatContext combatContext;
    private readonly ConfigContext configContext;
    private readonly AudioContext audioContext;
    /// <summary>
    /// Matches only entities with a pending instant effect, so removing that component, as the
    /// status pass does, drops an entity out of this group until a new instant effect is added to
    /// it.
    /// </summary>
    private readonly IGroup<CombatEntity> entities;
    /// <summary>
    /// Status-type effects found in the main loop this frame; the capacity of 20 only preallocates
    /// and the list grows if more arrive.
    /// </summary>
    private readonly List<CombatEntity> statusMods;

    public ApplySpellEffectSystem(Contexts contexts) {
        combatContext = contexts.combat;
        configContext = contexts.config;
        audioContext = contexts.audio;
        entities = combatContext.GetGroup(CombatMatcher.AllOf(
            CombatMatcher.Target, 
            CombatMatcher.Source,
            CombatMatcher.SpellInstantEffect));
        statusMods = new List<CombatEntity>(20);
    }
    
    /// <summary>
    /// Per-frame sound flags set by UpdateSoundToPlay during damage and read by PlayHitSFX after
    /// all effects, so several hits in one frame play each sound at most once.
    /// </summary>
    private bool playNormalHit, playStrongHit, playWeakHit, playShieldedHit;
    /// <summary>
    /// Element of the last neutral or strong hit this frame; the Physical reset value matches no
    /// case in PlayHitSFX and so plays no elemental sound.
    /// </summary>
    private ElementalType playElementalHit;
    public void Execute() {
        // Clearing first keeps status effects collected in an earlier frame from being applied
        // again.
        statusMods.Clear();
        //Only play sound for the first unit damaged. 
        ResetHitSFXRequirements();
        
        // On game over only one-shot effects are marked for cleanup; over-time entities are left
        // to their own system, and the loop below still runs over every matched entity this frame.
        if (Contexts.sharedInstance.gameState.gameOver.value) {
            foreach (CombatEntity entity in entities) {
                if (!entity.hasSpellOverTimeEffect) {
                    entity.markedForCleanup = true;
                }
            }
        }
        
        foreach (CombatEntity entity in entities) {
            GameEntity source = entity.source.value;
            GameEntity target = entity.target.value;
            InstantEffect instantEffect = entity.spellInstantEffect.value;
            int level = entity.spellLevel.value;
            
            SpellEffectType effectType = instantEffect.effectType;
            int value = instantEffect.value;
            int valuePerLevel = instantEffect.valuePerLevel;
            SpellCasterStatsComponent spellCasterStats = entity.spellCasterStats;
            // An inactive target gets nothing, and the entity is marked for cleanup even if it
            // carries an over-time effect.
            if (!target.isActive) {
                // target most likely died while in flight
                entity.markedForCleanup = true;
                continue;
            }
            
            Vector3 spellPosition = entity.spellPosition.value;
            
            switch (effectType) {
                case SpellEffectType.Damage:
                    DoDamage(target, spellCasterStats, value, valuePerLevel, level,entity.spellData.data);
                    // The rumble depends only on the source being player controlled, not on
                    // whether DoDamage dealt damage or returned -1.
                    if (entity.hasSource) {
                        var gameEntity = entity.source.value;
                        if (gameEntity.isPlayerControlled) {
                            VibrationController.Instance.LightRumble(gameEntity.playerId.value);
                        }
                    }

                    break;
                case SpellEffectType.Knockback:
                    // Only monsters with no knockback in progress are pushed; the direction runs
                    // from the spell position to the target, so the target moves away from the
                    // impact point, and KnockbackSystem performs the move.
                    bool knockbackMonster = target.isMonster;
                    //knockback check
                    if (knockbackMonster && !target.hasKnockback) {
                        var vector = target.view.transform.position - spellPosition;
                        var direction = vector.normalized;
                        target.AddKnockback(direction, 0.4f, 0.1f, 0f);
                    }

                    break;
                case SpellEffectType.Heal:
                   
                    // Killed targets are not healed.
                    if (!target.isKilled) {
                        int healthBeforeHeal = target.health.value;
                        DoHeal(healthBeforeHeal, entity.spellCasterStats, target, value, valuePerLevel, level);
                    }

                    break;
                case SpellEffectType.Stat_Mod:
                case SpellEffectType.SpellFlag:
                case SpellEffectType.UnitScale:
                case SpellEffectType.UnitFlag:
                    // Deferred to the status pass below so these are applied after all immediate
                    // effects of the frame.
                    statusMods.Add(entity);
                    break;
                case SpellEffectType.ManaShare:
                    DoManaShare(source, target, value, valuePerLevel, level);
                    break;
                case SpellEffectType.LifeSteal:
                    // DoDamage returns -1 when the target can't be hurt, which skips the heal;
                    // otherwise the caster is healed by damage × (100 + lifeStealPrecentage) /
                    // 100, so 20 damage at 50 gives (int)(20 × 150 / 100) = 30.
                    int healthValue = DoDamage(target, spellCasterStats, value, valuePerLevel, level,entity.spellData.data);
                    if (healthValue >= 0 && !source.isKilled) {
                        int increasedHealth =
                            (int)((float)healthValue * (100 + instantEffect.lifeStealPrecentage) / 100);
                        combatContext.CreateHeal(source, increasedHealth);
                    }

                    break;
                case SpellEffectType.SpellCast:
                    
                    // For friendly spells cast on both, the chained spell also starts from the
                    // target unless the target is the caster; it always starts from the source.
                    if (entity.spellData.data.isFriendly && entity.spellData.data.directCastType == FriendlyDirectCastType.Both) {
                        if (target != source) {
                            combatContext.StartSpellCommand(target, instantEffect.spellData,level, spellCasterStats);
                        }
                    }
                    combatContext.StartSpellCommand(source, instantEffect.spellData,level, spellCasterStats);
                    break;
                case SpellEffectType.Mana_Regen:
                    DoManaRegen(value, valuePerLevel, level, target);
                    break;
                default:
                    break;
            }

            // Entities owned by an over-time effect are not marked here;
            // ApplyOverTimeSpellEffectSystem decides when they end.
            if (!entity.hasSpellOverTimeEffect) {
                entity.markedForCleanup = true;
            }
        }
        
        
        /*
         * SpellEffectSystem needs to prevent status mods from being consumed more than once
         * in the case of multiple spells hitting the same target at once.These sections are put 
         * last since most status mods directly target player and should be applied last.
         */
        foreach (var statusEntity in statusMods) {
            // isSpellRemoveEffect is set by ApplyOverTimeSpellEffectSystem.CleanupActiveEffect
            // when an over-time effect ends, so this one switch both applies and reverts each kind
            // of status mod.
            switch (statusEntity.spellInstantEffect.value.effectType) {
                case SpellEffectType.Stat_Mod:
                    if (statusEntity.isSpellRemoveEffect) {
                        UndoStatModifier(statusEntity);
                    }
                    else {
                        ApplyModEffect(statusEntity);
                    }
                    break;
                
                case SpellEffectType.SpellFlag:
                    if (statusEntity.isSpellRemoveEffect) {
                        RemoveSpellFlag(statusEntity);
                    }
                    else {
                        ApplySpellFlag(statusEntity);
                    }

                    break;
                
                case SpellEffectType.UnitScale:
                    if (statusEntity.isSpellRemoveEffect) {
                        // Reverting restores the scale from the unit's own data rather than
                        // undoing a stored value.
                        DoUnitScale(statusEntity.target.value, 
                            statusEntity.target.value.unit.data.scale);
                    }
                    else {
                        // The effect value is a percentage: 150 becomes a scale of 1.5.
                        DoUnitScale(statusEntity.target.value, 
                            statusEntity.spellInstantEffect.value.value / 100f);
                    }
                    break;
                
                case SpellEffectType.UnitFlag:
                    if (statusEntity.isSpellRemoveEffect) {
                        RemoveUnitFlag(statusEntity);
                    }
                    else {
                        ApplyUnitFlag(statusEntity);
                    }
                    break;
            }

            // Dropping the instant effect takes the entity out of this system's group, so each
            // status mod is applied or reverted once until ApplyOverTimeSpellEffectSystem adds a
            // new instant effect.
            statusEntity.RemoveSpellInstantEffect();            
        }
        
        // Sounds play only after every effect of the frame has been handled.
        PlayHitSFX();
    }




    /// <summary>
    /// Calculate the damage done to the target
    /// </summary>
    private int CalculateDamage(SpellCasterStatsComponent sourceStats, GameEntity target, int value, int valuePerLevel, int level, ElementalType elementalType) {
        float spellValue = Formula.GetSpellEffectValue(value, valuePerLevel, level);
        // Base power is the caster's magic raised by magicBuff percent and rounded up, times the
        // scaled spell value as a percentage, floored and at least 1: magic 40 with buff 25 gives
        // 50, and a spell value of 120 gives 60. Formula.CalculateDamage then applies the element
        // buff, the target's resistance and its shielding.
        int spellPower = Mathf.Max(Mathf.FloorToInt(Mathf.CeilToInt(sourceStats.magicStat * (1f + (sourceStats.magicBuff / 100f))) * spellValue / 100f), 1);//base damage
        int elementalResistance = Utils.GetElementalResistance(target.stats,elementalType);
        int elementalBuff = Utils.GetElementalBuff(sourceStats,elementalType);
        return Formula.CalculateDamage(spellPower, elementalBuff,elementalResistance,target.stats.shielding.Value);
    }

    /// <summary>
    /// The heal uses the caster's buffed magic, rounded up as in CalculateDamage, plus the healing
    /// buff, and is emitted as a heal entity rather than changing health here.
    /// </summary>
    private void DoHeal(int health, SpellCasterStatsComponent sourceStats, GameEntity target, int value, int valuePerLevel, int level = 1) {

        //Calculate the heal amount
        int magicStat = Mathf.CeilToInt(sourceStats.magicStat * (1f + (sourceStats.magicBuff/100f)));
        int tickHealthPoints =Formula.GetHealpawTickAmount(value,valuePerLevel,level,magicStat,sourceStats.healingBuff);
        combatContext.CreateHeal(target,tickHealthPoints);

    }

    /// <summary>
    /// Adds one modifier to the target stat chosen by modType and keeps the returned StatModifier
    /// on the entity, since UndoStatModifier needs that same instance to remove it. Targets without
    /// stats and unmatched mod types get nothing stored.
    /// </summary>
    private void ApplyModEffect(CombatEntity effectEntity) {
        GameEntity target = effectEntity.target.value;

        if (!target.hasStats) {
            return;
        }

        InstantEffect instantEffect = effectEntity.spellInstantEffect.value;
        int spellValue = Formula.GetSpellEffectValue(instantEffect.value,instantEffect.valuePerLevel,effectEntity.spellLevel.value);
        StatModifier effect = null;
        switch (instantEffect.modType) {
            case StatModType.AttackStat:
                effect = target.stats.attackBuff.AddModifier(spellValue);
                break;
            case StatModType.AttackSpeed:
                effect = target.stats.increasedAttackSpeed.AddModifier(spellValue);
                break;
            case StatModType.Defence:
                effect = target.stats.defence.AddModifier(spellValue);
                break;
            case StatModType.MagicStat:
                effect = target.stats.magicBuff.AddModifier(spellValue);
                break;
            case StatModType.Move_Speed:
                // Move speed takes the value as a fraction, so 20 becomes 0.2; every other stat
                // takes the raw scaled value.
                effect = target.stats.moveSpeed.AddModifier(spellValue / 100f);
                break;
            case StatModType.Physical_Element_Buff:
                effect = target.stats.physicalElementBuff.AddModifier(spellValue);
                break;
            case StatModType.Physical_Element_Resist:
                effect = target.stats.physicalElementResistance.AddModifier(spellValue);
                break;
            case StatModType.Fire_Element_Resist:
                effect = target.stats.fireElementResistance.AddModifier(spellValue);
                break;
            case StatModType.Ice_Element_Resist:
                effect = target.stats.iceElementResistance.AddModifier(spellValue);
                break;
            case StatModType.Lightning_Element_Resist:
                effect = target.stats.lightningElementResistance.AddModifier(spellValue);
                break;
            case StatModType.Arcane_Element_Resist:
                effect = target.stats.arcaneElementResistance.AddModifier(spellValue);
                break;
            case StatModType.Arcane_Element_Buff:
                effect = target.stats.arcaneElementBuff.AddModifier(spellValue);
                break;
            case StatModType.Fire_Element_Buff:
                effect = target.stats.fireElementBuff.AddModifier(spellValue);
                break;
            case StatModType.Ice_Element_Buff:
                effect = target.stats.iceElementBuff.AddModifier(spellValue);
                break;
            case StatModType.Lightning_Element_Buff:
                effect = target.stats.lightningElementBuff.AddModifier(spellValue);
                break;
            case StatModType.Shielding:
                effect = target.stats.shielding.AddModifier(spellValue);
                break;
        }

        if (effect != null) {
            effectEntity.AddSpellStatModifier(effect);
        }
    }
    
    /// <summary>
    /// Reverses ApplyModEffect by removing the stored modifier from the stat matched by modType;
    /// without a stored modifier nothing was applied, so nothing is undone.
    /// </summary>
    private void UndoStatModifier(CombatEntity effectEntity) {
        if (!effectEntity.hasSpellStatModifier) {
            return;
        }
        
        GameEntity target = effectEntity.target.value;
        StatModifier effect = effectEntity.spellStatModifier.modifier;
       
        InstantEffect instantEffect = effectEntity.spellInstantEffect.value;
        
        if (! target.hasStats) {
            return;
        }
        
        switch (instantEffect.modType) {
            case StatModType.AttackStat:
                target.stats.attackBuff.RemoveModifier(effect);
                break;
            case StatModType.AttackSpeed:
                target.stats.increasedAttackSpeed.RemoveModifier(effect);
                break;
            case StatModType.Defence:
                target.stats.defence.RemoveModifier(effect);
                break;
            case StatModType.MagicStat:
                target.stats.magicBuff.RemoveModifier(effect);
                break;
            case StatModType.Move_Speed:
                target.stats.moveSpeed.RemoveModifier(effect);
                break;
            case StatModType.Physical_Element_Buff:
                target.stats.physicalElementBuff.RemoveModifier(effect);
                break;
            case StatModType.Physical_Element_Resist:
                target.stats.physicalElementResistance.RemoveModifier(effect);
                break;
            case StatModType.Fire_Element_Resist:
                target.stats.fireElementResistance.RemoveModifier(effect);
                break;
            case StatModType.Ice_Element_Resist:
                target.stats.iceElementResistance.RemoveModifier(effect);
                break;
            case StatModType.Lightning_Element_Resist:
                target.stats.lightningElementResistance.RemoveModifier(effect);
                break;
            case StatModType.Arcane_Element_Resist:
                target.stats.arcaneElementResistance.RemoveModifier(effect);
                break;
            case StatModType.Fire_Element_Buff:
                target.stats.fireElementBuff.RemoveModifier(effect);
                break;
            case StatModType.Ice_Element_Buff:
                target.stats.iceElementBuff.RemoveModifier(effect);
                break;
            case StatModType.Lightning_Element_Buff:
                target.stats.lightningElementBuff.RemoveModifier(effect);
                break;
            case StatModType.Arcane_Element_Buff:
                target.stats.arcaneElementBuff.RemoveModifier(effect);
                break;
            case StatModType.Shielding:
                target.stats.shielding.RemoveModifier(effect);
                break;

            
        }
    }
    
    
    
    /// <summary>
    /// Sets the effect's status flag bits on the target with a bitwise OR; the flag is read from
    /// the over-time effect, so the entity must carry one.
    /// </summary>
    private void ApplySpellFlag(CombatEntity e) {
        GameEntity target = e.target.value;

        if (!target.hasSpellFlags) {
            return;
        }        
        OverTimeEffect otEffect = e.spellOverTimeEffect.value;
        target.spellFlags.value |= otEffect.effect.statusFlag;
    }
    
    /// <summary>
    /// Clears those same bits with AND NOT and leaves all other flags as they are.
    /// </summary>
    private void RemoveSpellFlag(CombatEntity e) {
        GameEntity target = e.target.value;
        OverTimeEffect otEffect = e.spellOverTimeEffect.value;

        if (!target.hasSpellFlags) {
            return;
        }
        
        target.spellFlags.value &= ~otEffect.effect.statusFlag;
    }
    
    /// <summary>
    /// Sets the unit flag bits with a bitwise OR; like ApplySpellFlag, it reads the flag from the
    /// over-time effect.
    /// </summary>
    private void ApplyUnitFlag(CombatEntity e) {
        GameEntity target = e.target.value;

        if (!target.hasUnitFlags) {
            return;
        }        
        OverTimeEffect otEffect = e.spellOverTimeEffect.value;
        target.unitFlags.value |= otEffect.effect.unitFlag;
    }

    /// <summary>
    /// Clears the unit flag bits with AND NOT.
    /// </summary>
    private void RemoveUnitFlag(CombatEntity e) {
        GameEntity target = e.target.value;
        OverTimeEffect otEffect = e.spellOverTimeEffect.value;

        if (!target.hasUnitFlags) {
            return;
        }

        target.unitFlags.value &= ~otEffect.effect.unitFlag;
    }

    /// <summary>
    /// The source keeps (1 − value/100) of its current mana, and the target gains (value + (level −
    /// 1) × valuePerLevel)/100 of the source's mana as it was before the change. With 80 mana,
    /// value 25, valuePerLevel 25 and level 2, the source is left with 60 and the target gains 40.
    /// </summary>
    private void DoManaShare(GameEntity source, GameEntity target, int value, int valuePerLevel, int level = 1) {
        int sourceCurrentMana = source.mana.value;
        int manaBurned = (int)((1 - (value / 100f)) * sourceCurrentMana);
        source.ReplaceMana(manaBurned);

        int sharedMana = (int)((value + (level - 1) * valuePerLevel) / 100f * sourceCurrentMana);
        target.ReplaceMana(target.mana.value + sharedMana);
    }
    
    /// <summary>
    /// Called at the start of each Execute so the flags reflect only this frame's hits.
    /// </summary>
    private void ResetHitSFXRequirements() {
        playNormalHit = playStrongHit = playWeakHit = playShieldedHit = false;
        playElementalHit = ElementalType.Physical;
    }

    /// <summary>
    /// Shielded and weak hits set only their own flag and never change the elemental sound.
    /// </summary>
    private void UpdateSoundToPlay(DamageType damageType,ElementalType elementalType) {
        switch (damageType) {
            case DamageType.Neutral:
                playNormalHit = true;
                playElementalHit = elementalType;
                break;
            case DamageType.Strong:
                playStrongHit = true;
                playElementalHit = elementalType;
                break;
            case DamageType.Shielded:
                playShieldedHit = true;
                break;
            case DamageType.Weak:
                playWeakHit = true;
                break;
        }
    }

    private void PlayHitSFX() {
        if (playNormalHit) {
            audioContext.CreateSFX(configContext.gameConfig.value.normalSpellHitSFXData);
        }
        
        if (playStrongHit) {
            audioContext.CreateSFX(configContext.gameConfig.value.strongSpellHitSFXData);
        }
        
        if (playWeakHit) {
            audioContext.CreateSFX(configContext.gameConfig.value.weakSpellHitSFXData);
        }
        
        if (playShieldedHit) {
            audioContext.CreateSFX(configContext.gameConfig.value.shieldedHit);
        }

        // At most one elemental sound plays per frame.
        switch (playElementalHit) {
            case ElementalType.Arcane:
                audioContext.CreateSFX(configContext.gameConfig.value.sounds.arcaneElementalHit);
                break;
            case ElementalType.Fire:
                audioContext.CreateSFX(configContext.gameConfig.value.sounds.fireElementalHit);
                break;
            case ElementalType.Ice:
                audioContext.CreateSFX(configContext.gameConfig.value.sounds.iceElementalHit);
                break;
            case ElementalType.Lightning:
                audioContext.CreateSFX(configContext.gameConfig.value.sounds.lightningElementalHit);
                break;
            case ElementalType.Royal:
                audioContext.CreateSFX(configContext.gameConfig.value.sounds.royalElementalHit);
                break;
        }
    }

    /// <summary>
    /// Returns -1 and creates nothing for targets flagged CannotTakeDamage, already killed or AI
    /// players. Otherwise it emits a damage entity with the computed amount, damage type and
    /// element, records the element on the target when damage is positive, updates the frame's
    /// sound flags, and returns the amount so LifeSteal can size its heal.
    /// </summary>
    private int DoDamage(GameEntity target, SpellCasterStatsComponent casterStats, int spellValue, int spellValuePerLevel, int spellLevel, SpellData spellData) {
        if (Utils.HasUnitFlag(target.unitFlags.value,UnitFlags.CannotTakeDamage) || target.isKilled || target.isAIPlayer) {
            return -1;
        }
        int damage = CalculateDamage(casterStats, target, spellValue, spellValuePerLevel, spellLevel,spellData.elementalType);
        DamageType spellDamageType = Utils.GetDamageType(spellData.elementalType,target);
        if (damage > 0) {
            target.ReplaceElementalHit(spellData.elementalType);
        }
        combatContext.CreateDamage(target,damage,spellDamageType,spellData.elementalType);
        UpdateSoundToPlay(spellDamageType,spellData.elementalType);
        return damage;
    }

    /// <summary>
    /// The scale is requested through a unit size component added to the target.
    /// </summary>
    private void DoUnitScale(GameEntity target, float value) {
       target.AddUnitSize(value);
    }

    /// <summary>
    /// The regen amount is emitted as a combat mana-regen entity with a VFX showing the amount at
    /// the target; ManaRegenSystem runs earlier in CombatSystems, so entities created here are
    /// handled in a later frame.
    /// </summary>
    private void DoManaRegen(int value, int valuePerLevel, int level, GameEntity target) {
        
        int regenRate = Formula.GetSpellEffectValue(value, valuePerLevel, level);
        
        combatContext.CreateManaRegenEntity(target,regenRate);
        
        Contexts.sharedInstance.game.CreateManaRegenVFX(target.position.value,regenRate);
        
        if (target.isPlayerControlled) {
            VibrationController.Instance.LightRumble(target.playerId.value);
        }
    }
}
