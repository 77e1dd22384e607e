/*
 * Builds combat-context entities, each a bundle of components describing an attack, damage, mana
 * regen, sensor pairing, heal, spell or projectile hit, and returns it so the caller can add more.
 * Most spell builders attach caster stats through AppendCasterStatsComponent. That data is either
 * read from the caster GameEntity at that moment or copied from an existing
 * SpellCasterStatsComponent, so an entity built from a snapshot carries the same numbers as the
 * snapshot. Many builders read components from the source or target, such as position,
 * attackRange, rigidbody2D or stats, so those must be present.
 */
using System.Collections.Generic;
using CatQuest.Data;
using UnityEngine;
using Entitas;
using UnityEngine.U2D;

/// <summary>
/// Creates new entities in the given context with comman sets of components.
/// </summary>
public static class CombatContextExtensions
{
    /// <summary>
    /// Adds the AttackTell component with a null value; only the source is recorded besides it.
    /// </summary>
    public static CombatEntity CreateAttackTell(this CombatContext context, GameEntity source)
    {
        var entity = context.CreateEntity();
        entity.AddAttackTell(null);
        entity.AddSource(source);
        return entity;
    }
    /// <summary>
    /// Reads position and attackRange from the source, so the source needs both; the swing number
    /// is stored unchanged.
    /// </summary>
    public static CombatEntity CreateAttack(this CombatContext context, GameEntity source, int weaponSwingNumber)
    {
        var entity = context.CreateEntity();
        entity.isAttack = true;
        entity.AddPosition(source.position.value);
        entity.AddSource(source);
        entity.AddWeaponSwingNumber(weaponSwingNumber);
        entity.AddAttackRange(source.attackRange.value);
        return entity;
    }
    /// <summary>
    /// Dash attacks always count as swing 1 and take their range from the weapon settings in the
    /// shared game config, not from the source's attackRange. The source needs a playerCharacter.
    /// </summary>
    public static CombatEntity CreateDashAttack(this CombatContext context, GameEntity source)
    {
        var entity = context.CreateEntity();
        entity.isDashAttack = true;
        entity.AddPosition(source.position.value);
        entity.AddSource(source);

        var equippedItem = ScriptingUtils.GetEquippedItemOnCharacter(source.playerCharacter.value, CatQuest.Data.EquipmentPartType.Weapon);
        // True only when an equipment is present and its item data marks it as a long weapon.
        // Example: with no equipment this is false, so normalWeapon.dashAttackRange is chosen.
        var isLongWeapon = !(equippedItem.equipment == null || !equippedItem.equipment.itemData.isLongWeapon);

        var weaponSettings = Contexts.sharedInstance.config.gameConfig.value.weaponSettings;
        entity.AddAttackRange(isLongWeapon ? weaponSettings.longWeapon.dashAttackRange : weaponSettings.normalWeapon.dashAttackRange);
        entity.AddWeaponSwingNumber(1);
        return entity;
    }

    /// <summary>
    /// Damage with no source. The position is taken from the target, so the target needs a
    /// position; the defaults are Neutral damage and the Physical element.
    /// </summary>
    public static CombatEntity CreateDamage(this CombatContext context, GameEntity target, int damageValue, DamageType damageType = DamageType.Neutral, ElementalType elementalType = ElementalType.Physical)
    {
        var entity = context.CreateEntity();
        entity.AddTarget(target);
        entity.AddDamage(damageValue);
        entity.AddPosition(target.position.value);
        entity.AddDamageType(damageType);
        entity.AddElementalType(elementalType);
        return entity;
    }
    /// <summary>
    /// Same as the sourceless overload, but also records who dealt the damage.
    /// </summary>
    public static CombatEntity CreateDamage(this CombatContext context, GameEntity source, GameEntity target, int damageValue, DamageType damageType = DamageType.Neutral, ElementalType elementalType = ElementalType.Physical)
    {
        var entity = context.CreateEntity();
        entity.AddSource(source);
        entity.AddTarget(target);
        entity.AddDamage(damageValue);
        entity.AddPosition(target.position.value);
        entity.AddDamageType(damageType);
        entity.AddElementalType(elementalType);
        return entity;
    }
    public static CombatEntity CreateManaRegenEntity(this CombatContext context, GameEntity source, int regenAmount)
    {
        var entity = context.CreateEntity();
        entity.AddSource(source);
        entity.AddManaRegen(regenAmount);
        return entity;
    }
    /// <summary>
    /// Pairs one source with the list of targets it senses; CreateSensedBy is the reverse pairing
    /// of one target with its sources.
    /// </summary>
    public static CombatEntity CreateSensor(this CombatContext context, GameEntity source, ref List<GameEntity> targets)
    {
        var entity = context.CreateEntity();
        entity.AddSensor(source, targets);
        return entity;
    }
    public static CombatEntity CreateSensedBy(this CombatContext context, GameEntity target, ref List<GameEntity> sources)
    {
        var entity = context.CreateEntity();
        entity.AddSensedBy(target, sources);
        return entity;
    }
    public static CombatEntity CreateHeal(this CombatContext context, GameEntity target, int healAmount)
    {
        var entity = context.CreateEntity();
        entity.AddTarget(target);
        entity.AddHeal(healAmount);
        return entity;
    }
    /// <summary>
    /// Records only the source and a spell slot index; no spell data or caster stats are attached
    /// here.
    /// </summary>
    public static CombatEntity CreatePlayerSpellCommand(this CombatContext context, GameEntity source, int index)
    {
        var entity = context.CreateEntity();
        entity.AddSource(source);
        entity.AddSpellSlot(index);
        return entity;
    }
    /// <summary>
    /// Position comes from the source's Rigidbody2D position, not its position component. Caster
    /// stats are read from the source's current stats.
    /// </summary>
    public static CombatEntity CreateSpellCommand(this CombatContext context, GameEntity source, SpellData data, int spellLevel = 1, float delay = 0)
    {
        var combatEntity = Contexts.sharedInstance.combat.CreateEntity();
        combatEntity.AddPosition(source.rigidbody2D.value.position);
        combatEntity.AddSource(source);
        combatEntity.AddSpellData(data);
        combatEntity.AddSpellLevel(spellLevel);
        combatEntity.isSpellCommand = true;

        // Exact comparison: the default 0 adds no timer, and any other value, negative included,
        // adds Timer(delay, true). Example: delay 0.5 gives a 0.5 timer.
        if (delay != 0)
        {
            combatEntity.AddTimer(delay, true);
        }

        // Resolves to the private GameEntity overload, which takes the caster's magic, element
        // buffs and passive healpaw buff as they are now.
        AppendCasterStatsComponent(context, combatEntity, source);

        return combatEntity;
    }

    /// <summary>
    /// Position is the source's current position, while the separate spellPosition argument goes
    /// into SpellPosition. Caster stats are copied from the given component rather than read from
    /// the source.
    /// </summary>
    public static CombatEntity CreateSpellCastEntity(this CombatContext context, GameEntity source, Collider2D spellCollider
        , SpellData data, int spellLevel, SpellCasterStatsComponent casterStats, Vector3 spellPosition)
    {
        var combatEntity = Contexts.sharedInstance.combat.CreateEntity();
        combatEntity.AddSource(source);
        combatEntity.AddPosition(source.position.value);
        combatEntity.AddCollider(spellCollider);
        combatEntity.AddSpellData(data);
        combatEntity.AddSpellLevel(spellLevel);
        
        AppendCasterStatsComponent(Contexts.sharedInstance.combat, combatEntity, casterStats);
        combatEntity.AddSpellPosition(spellPosition);

        return combatEntity;
    }

    /// <summary>
    /// Creates an entity flagged isSpell that carries an existing stats snapshot; unlike the
    /// overload below, it adds no position.
    /// </summary>
    public static CombatEntity StartSpellCommand(this CombatContext context, GameEntity source, SpellData data, int spellLevel, SpellCasterStatsComponent casterStats)
    {
        var combatEntity = context.CreateEntity();
        combatEntity.isSpell = true;
        combatEntity.AddSource(source);
        combatEntity.AddSpellData(data);
        combatEntity.AddSpellLevel(spellLevel);
        AppendCasterStatsComponent(context, combatEntity, casterStats);
        return combatEntity;
    }

    //Call this to start a spell at that position - don't use if you need a spell collider
    public static CombatEntity StartSpellCommand(this CombatContext context, GameEntity source, SpellData data, int spellLevel, Vector3 position)
    {
        var combatEntity = context.CreateEntity();
        combatEntity.isSpell = true;
        combatEntity.AddSource(source);
        combatEntity.AddSpellData(data);
        combatEntity.AddSpellLevel(spellLevel);
        // Stats are read from the source now, not copied from an earlier component.
        AppendCasterStatsComponent(context, combatEntity, source);
        combatEntity.AddPosition(position);
        return combatEntity;
    }

    /// <summary>
    /// The hit's element always comes from the spell data, and the damage type defaults to Neutral.
    /// position places the hit, while spellPosition is stored separately.
    /// </summary>
    public static CombatEntity CreateSpellHitEntity(this CombatContext context, Vector3 position, GameEntity source, GameEntity target, SpellData spellData, int spellLevel,
        SpellCasterStatsComponent casterStats, Vector3 spellPosition, DamageType damageType = DamageType.Neutral)
    {
        var entity = context.CreateEntity();
        entity.isSpellHit = true;
        entity.AddPosition(position);
        entity.AddSource(source);
        entity.AddTarget(target);
        entity.AddSpellData(spellData);
        entity.AddSpellLevel(spellLevel);
        entity.AddDamageType(damageType);
        entity.AddElementalType(spellData.elementalType);
        AppendCasterStatsComponent(context, entity, casterStats);
        entity.AddSpellPosition(spellPosition);
        return entity;
    }

    /// <summary>
    /// enterArea is stored as given in the SpellAreaCommand component, next to both source and
    /// target.
    /// </summary>
    public static CombatEntity CreateSpellAreaCommand(this CombatContext context, GameEntity source, GameEntity target, SpellData spellData, int spellLevel,
        bool enterArea, SpellCasterStatsComponent casterStats, Vector3 spellPosition)
    {
        var entity = context.CreateEntity();
        entity.AddSource(source);
        entity.AddTarget(target);
        entity.AddSpellData(spellData);
        entity.AddSpellLevel(spellLevel);
        entity.AddSpellAreaCommand(enterArea);
        AppendCasterStatsComponent(context, entity, casterStats);
        entity.AddSpellPosition(spellPosition);
        return entity;
    }

    /// <summary>
    /// Reads each stat's current Value from the caster, which must have stats; healpawBuff falls
    /// back to 0 when there are no passive stats. The argument order must match
    /// AddSpellCasterStats: magic, fire, ice, lightning, arcane, physical, healpaw, royal, magic
    /// buff.
    /// </summary>
    private static void AppendCasterStatsComponent(this CombatContext context, CombatEntity entity, GameEntity caster)
    {
        var healpawBuff = caster.hasPassiveStats ? caster.passiveStats.healpawBuff.Value : 0;

        entity.AddSpellCasterStats(caster.stats.magic.Value, caster.stats.fireElementBuff.Value, caster.stats.iceElementBuff.Value,
            caster.stats.lightningElementBuff.Value, caster.stats.arcaneElementBuff.Value, caster.stats.physicalElementBuff.Value, healpawBuff,
            caster.stats.royalElementBuff.Value, caster.stats.magicBuff.Value);
    }

    /// <summary>
    /// Copies a stats snapshot field by field in the same order as the private overload, so every
    /// entity built from one snapshot carries equal values.
    /// </summary>
    public static void AppendCasterStatsComponent(this CombatContext context, CombatEntity entity, SpellCasterStatsComponent casterStats)
    {
        entity.AddSpellCasterStats(casterStats.magicStat, casterStats.fireElementBuff, casterStats.iceElementBuff,
            casterStats.lightningElementBuff, casterStats.arcaneElementBuff, casterStats.physicalBuff, casterStats.healingBuff,
            casterStats.royalElementBuff, casterStats.magicBuff);
    }

    /// <summary>
    /// Create a Entity with the given data
    /// </summary>
    /// <param name="spellData">data to compute the final effect</param>
    public static CombatEntity CreateSingleSpellEffect(this CombatContext context, GameEntity target, GameEntity source,
        InstantEffect spellEffect, SpellData spellData, int spellLevel, SpellCasterStatsComponent casterStats, Vector3 spellPosition)
    {
        var combatEntity = context.CreateEntity();
        combatEntity.AddSource(source);
        combatEntity.AddTarget(target);
        combatEntity.AddSpellInstantEffect(spellEffect);
        combatEntity.AddSpellLevel(spellLevel);
        combatEntity.AddSpellData(spellData);
        AppendCasterStatsComponent(context, combatEntity, casterStats);
        combatEntity.AddSpellPosition(spellPosition);

        return combatEntity;
    }

    public static CombatEntity CreateOverTimeSpellEffect(this CombatContext context, GameEntity target, GameEntity source, OverTimeEffect spellEffect
        , SpellData spellData, int spellLevel, SpellCasterStatsComponent casterStats, Vector3 spellPosition)
    {
        var combatEntity = context.CreateEntity();
        combatEntity.AddSource(source);
        combatEntity.AddTarget(target);
        combatEntity.AddSpellOverTimeEffect(spellEffect);
        combatEntity.AddSpellLevel(spellLevel);
        combatEntity.isSpellEffectProcessed = false;
        combatEntity.AddSpellData(spellData);
        AppendCasterStatsComponent(context, combatEntity, casterStats);
        combatEntity.AddSpellPosition(spellPosition);

        var tick = spellEffect.tick;
        var duration = spellEffect.duration;

        // The timer runs for the effect's duration. Ticks exist only when tick > 0, and both tick
        // fields start at tick. Example: duration 3 and tick 1 give Timer(3, true) and
        // SpellTicks(1, 1); tick 0 gives only the timer.
        combatEntity.AddTimer(duration, true);
        if (tick > 0)
        {
            combatEntity.AddSpellTicks(tick, tick);
        }
        
        return combatEntity;
    }

    /// <summary>
    /// Starts a stack for one target with a new empty entry list, so no two stacks share a list.
    /// </summary>
    public static CombatEntity CreateSpellStatusStack(this CombatContext context, GameEntity target)
    {
        var combatEntity = context.CreateEntity();
        combatEntity.AddSpellStatusStack(target, new List<SpellStatusStackEntry>());

        return combatEntity;
    }

    /// <summary>
    /// Switches animation events on or off for every spell view controller currently in the
    /// context.
    /// </summary>
    public static void SetSpellAnimationEventsActive(this CombatContext context, bool active)
    {
        foreach (var spellEntity in context.GetEntities(CombatMatcher.SpellViewController))
        {
            spellEntity.spellViewController.value.SetAnimationEventsActive(active);
        }
    }

    /// <summary>
    /// Calls Destroy on each spell's view controller; this method does not touch the entities
    /// themselves.
    /// </summary>
    public static void ClearActiveSpells(this CombatContext context)
    {
        foreach (var spellEntity in context.GetEntities(CombatMatcher.SpellViewController))
        {
            spellEntity.spellViewController.value.Destroy();
        }
    }

    /// <summary>
    /// Unlike CreateDamage, this accepts an ownerless projectile and a target without a position:
    /// it simply skips Source or Position. The projectile must have projectileStats, and all six
    /// stat fields are copied. The dash flag carries over, so a dash projectile produces a dash
    /// hit.
    /// </summary>
    public static CombatEntity CreateProjectileHit(this CombatContext context, GameEntity projectile, GameEntity target)
    {
        CombatEntity projectileHit = context.CreateEntity();

        if (projectile.hasOwner) { projectileHit.AddSource(projectile.owner.value); }

        projectileHit.AddTarget(target);
        projectileHit.isProjectileHit = true;

        if (target.hasPosition) { projectileHit.AddPosition(target.position.value); }

        projectileHit.AddProjectileStats(projectile.projectileStats.damage, projectile.projectileStats.damageBuff,
            projectile.projectileStats.usePercentageDamage, projectile.projectileStats.percentageDamageToPlayer, projectile.projectileStats.percentageDamageToEnemy,
            projectile.projectileStats.elementalType);

        projectileHit.isDashAttackHit = projectile.isDashAttack;

        return projectileHit;
    }
}
