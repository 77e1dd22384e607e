/*
 * Builds game-context entities for units, spawners, collectibles, VFX, spike traps, triggers,
 * unit-flag commands and projectiles, plus bulk operations over existing entities. CreatePlayer,
 * CreateMonster and CreateNPC all go through CreateUnit, which attaches the unit data and a
 * SpawnCommand, and then mark the entity by kind. The projectile builders layer on
 * CreateProjectileCommand, which computes damage from the owner's stats when there is an owner.
 * The turret variant passes no owner and adds its own stats and filter. Several methods reach
 * other contexts and the game config through the shared Contexts instance.
 */
using CatQuest.Data;
using Entitas;
using UnityEngine;

/// <summary>
/// Extension methods for the Game Context.
/// </summary>
public static class GameContextExtensions
{
    /// <summary>
    /// The level is used as given, with no cap, unlike for monsters.
    /// </summary>
    public static GameEntity CreatePlayer(this GameContext context, UnitData data, int level, Vector3 position, Vector2 facing, float duration = 0.5f)
    {
        var entity = CreateUnit(context, data, level, position, facing, duration);
        entity.isPlayerControlled = true;
        return entity;
    }

    public static GameEntity CreateMonster(this GameContext context, UnitData data, int level, Vector3 position, Vector2 facing, float duration = 0.5f)
    {
        // The cap is 999 in New Game Plus and 200 otherwise. Example: level 250 becomes 200 in a
        // normal game and stays 250 in New Game Plus.
        var maxLevel = Contexts.sharedInstance.gameState.isNewGamePlus ? 999 : 200;
        level = Mathf.Min(level, maxLevel);
        var entity = CreateUnit(context, data, level, position, facing, duration);
        entity.isMonster = true;
        return entity;
    }

    /// <summary>
    /// NPCs always spawn at level 1 and, unlike players and monsters here, get their Stats
    /// component at once from their unit data.
    /// </summary>
    public static GameEntity CreateNPC(this GameContext context, UnitData data, Vector3 position, Vector2 facing, float duration = 0.5f)
    {
        var entity = CreateUnit(context, data, 1, position, facing, duration);
        var unitData = entity.unit.data;
        // Arguments are positional and must follow AddStats' parameter order. Health, mana, attack
        // and magic have a floor of 1 and defence a floor of 0. The six resistances have no lower
        // bound but cap at 100, and the remaining slots start at the fixed values and ranges
        // written here.
        entity.AddStats(
            new IntStat(unitData.health, 1, int.MaxValue),
            new IntStat(unitData.mana, 1, int.MaxValue),
            new IntStat(unitData.attack, 1, int.MaxValue),
            new IntStat(unitData.magic, 1, int.MaxValue),
            new IntStat(unitData.defence, 0, int.MaxValue),
            new IntStat(0, int.MinValue, int.MaxValue),
            new FloatStat(unitData.moveSpeed, 0f, float.MaxValue),
            new FloatStat(unitData.rollDistance, 0f, float.MaxValue),
            new IntStat(100, 0, 100),
            new IntStat(0, -100, 600),
            new IntStat(unitData.fireElementResistance, int.MinValue, 100),
            new IntStat(unitData.iceElementResistance, int.MinValue, 100),
            new IntStat(unitData.lightningElementResistance, int.MinValue, 100),
            new IntStat(unitData.arcaneElementResistance, int.MinValue, 100),
            new IntStat(unitData.physicalResistance, int.MinValue, 100),
            new IntStat(unitData.royalResistance, int.MinValue, 100),
            new IntStat(0, int.MinValue, int.MaxValue),
            new IntStat(0, int.MinValue, int.MaxValue),
            new IntStat(0, int.MinValue, int.MaxValue),
            new IntStat(0, int.MinValue, int.MaxValue),
            new IntStat(0, int.MinValue, int.MaxValue),
            new IntStat(0, int.MinValue, int.MaxValue),
            new IntStat(0, int.MinValue, int.MaxValue),
            new IntStat(0, int.MinValue, int.MaxValue),
            new IntStat(0, int.MinValue, int.MaxValue),
            new IntStat(0, int.MinValue, int.MaxValue),
            unitData.elementalType);
        entity.isNPC = true;
        return entity;
    }

    /// <summary>
    /// Shared by the three unit builders. The entity holds only the unit data and a spawn command
    /// with level, position, facing and duration; no spawning happens in this method.
    /// </summary>
    private static GameEntity CreateUnit(GameContext context, UnitData data, int level, Vector3 position, Vector2 facing, float duration)
    {
        var entity = context.CreateEntity();
        entity.AddUnit(data);
        entity.AddSpawnCommand(level, position, facing, duration);
        return entity;
    }

    /// <summary>
    /// Respawning spawners get Timer(respawnTime, false) and others get no timer. The Spawner
    /// component starts from the spawner's UnitCount, with its last field at 0.
    /// </summary>
    public static GameEntity CreateUnitSpawner(this GameContext context, UnitSpawner spawner)
    {
        var entity = context.CreateEntity();
        entity.AddPosition(spawner.transform.position);
        if (spawner.respawn)
        {
            entity.AddTimer(spawner.respawnTime, false);
        }
        entity.AddSpawner(spawner, spawner.UnitCount, 0);
        return entity;
    }

    /// <summary>
    /// Like CreateUnitSpawner, but it never adds a respawn timer and flags the entity as a quest
    /// spawner.
    /// </summary>
    public static GameEntity CreateQuestSpawner(this GameContext context, UnitSpawner spawner)
    {
        var entity = context.CreateEntity();
        entity.AddPosition(spawner.transform.position);
        entity.isQuestSpawner = true;
        entity.AddSpawner(spawner, spawner.UnitCount, 0);
        return entity;
    }

    public static GameEntity CreateVFX(this GameContext context, VFXData data, Vector3 position)
    {
        var entity = context.CreateEntity();
        entity.AddVFX(data, null);
        entity.AddPosition(position);
        return entity;
    }

    /// <summary>
    /// The effect starts at the target's current position, so the target needs a position.
    /// </summary>
    public static GameEntity CreateVFXFollowTarget(this GameContext context, VFXData data, GameEntity target)
    {
        var entity = CreateVFX(context, data, target.position.value);
        entity.AddFollowTarget(target);
        return entity;
    }

    public static GameEntity GoldDropPickup(this GameContext context, int amount, Vector3 position)
    {
        var entity = context.CreateEntity();
        entity.isCollectibleGold = true;
        entity.AddCollectibleAmount(amount);
        // Flagged as taken at creation, unlike CreateCollectibleDrop; ExpDropPickup does the same
        // for experience.
        entity.isCollectibleTaken = true;
        entity.AddPosition(position);
        return entity;
    }

    public static GameEntity ExpDropPickup(this GameContext context, int amount, Vector3 position)
    {
        var entity = context.CreateEntity();
        entity.isCollectibleExp = true;
        entity.AddCollectibleAmount(amount);
        entity.isCollectibleTaken = true;
        entity.AddPosition(position);
        return entity;
    }

    public static GameEntity CreateCollectibleDrop(this GameContext context, Collectible.CollectibleType type, Vector3 position, int amount, bool animated)
    {
        var entity = context.CreateEntity();
        entity.AddCollectibleAmount(amount);
        entity.AddPosition(position);
        // Only GOLD and EXP set a kind flag; any other type leaves the entity with an amount and a
        // position but neither flag.
        switch (type)
        {
            case Collectible.CollectibleType.GOLD:
                entity.isCollectibleGold = true;
                break;
            case Collectible.CollectibleType.EXP:
                entity.isCollectibleExp = true;
                break;
        }
        entity.isCollectibleSpawnWithAnimation = animated;
        return entity;
    }

    /// <summary>
    /// Wraps an existing Collectible object and flags its kind the same way; no amount or position
    /// is added.
    /// </summary>
    public static GameEntity ReturnCollectible(this GameContext context, Collectible collectible)
    {
        var entity = context.CreateEntity();
        entity.AddCollectibleObject(collectible);
        switch (collectible.type)
        {
            case Collectible.CollectibleType.GOLD:
                entity.isCollectibleGold = true;
                break;
            case Collectible.CollectibleType.EXP:
                entity.isCollectibleExp = true;
                break;
        }
        return entity;
    }

    public static GameEntity SpawnSpikeTrap(this GameContext context, SpikeTrapSpawner spawner)
    {
        var entity = context.CreateEntity();
        entity.AddSpikeTrapSpawner(spawner);
        return entity;
    }

    public static GameEntity CreateActiveSpikeTrap(this GameContext context, SpikeTrapBehaviour trap)
    {
        var entity = context.CreateEntity();
        entity.AddSpikeTrap(trap);
        entity.AddView(trap.gameObject, trap.transform);
        return entity;
    }

    /// <summary>
    /// Strips only the view from the spawned entity, and the entity itself stays. Nothing happens
    /// when no entity was spawned or it has no view.
    /// </summary>
    public static void DespawnSpikeTrap(this GameContext context, SpikeTrapSpawner spawner)
    {
        if (spawner.spawnedEntity != null && spawner.spawnedEntity.hasView)
        {
            spawner.spawnedEntity.RemoveView();
        }
    }

    public static GameEntity CreateTrigger(this GameContext context, GameTrigger trigger)
    {
        var entity = context.CreateEntity();
        entity.AddTrigger(trigger);
        return entity;
    }

    /// <summary>
    /// Looks the entity up by its trigger, and an unknown trigger is ignored. The Trigger component
    /// is removed before the entity is destroyed.
    /// </summary>
    public static void RemoveTrigger(this GameContext context, GameTrigger trigger)
    {
        var entity = context.GetEntityWithTrigger(trigger);
        if (entity != null)
        {
            entity.RemoveTrigger();
            entity.Destroy();
        }
    }

    public static GameEntity CreateSetUnitFlagCommand(this GameContext context, GameEntity target, UnitFlags flags)
    {
        var entity = context.CreateEntity();
        entity.AddSetUnitFlags(flags, target);
        return entity;
    }

    /// <summary>
    /// The same command with Timer(duration, true) added.
    /// </summary>
    public static GameEntity CreateTimedSetUnitFlagCommand(this GameContext context, GameEntity target, UnitFlags flags, float duration)
    {
        var entity = CreateSetUnitFlagCommand(context, target, flags);
        entity.AddTimer(duration, true);
        return entity;
    }

    /// <summary>
    /// Without an owner, the entity gets no Owner, ProjectileStats or UnitTypeFilter;
    /// CreateTurretProjectile adds the last two itself afterwards.
    /// </summary>
    public static GameEntity CreateProjectileCommand(this GameContext context, ProjectileCommand command, ProjectileLaunchParams launchParams, GameEntity owner, Vector3 position, Vector3 targetPosition)
    {
        var entity = context.CreateEntity();
        if (owner != null)
        {
            entity.AddOwner(owner);

            float damageMultiplier;
            // Monsters use their unit data's multiplier. Any other owner reads it from the
            // equipped weapon, so it needs a playerCharacter with a weapon equipped.
            if (owner.isMonster)
            {
                damageMultiplier = owner.unit.data.projectileDamageMultiplier;
            }
            else
            {
                damageMultiplier = ScriptingUtils.GetEquippedItemOnCharacter(owner.playerCharacter.value, EquipmentPartType.Weapon).equipment.itemData.projectileDamageMultiplier;
            }

            // Magic is raised by the percent magic buff and rounded up, then scaled by the
            // multiplier and rounded up again. Example: magic 20 with buff 50 gives ceil(20 × 1.5)
            // = 30, and multiplier 1.2 then gives ceil(36) = 36.
            var magic = Mathf.CeilToInt(owner.stats.magic.Value * (1f + owner.stats.magicBuff.Value / 100f));
            var damage = Mathf.CeilToInt(magic * damageMultiplier);
            entity.AddProjectileStats(damage, Utils.GetElementalBuff(owner.stats, owner.stats.elementalType), false, 0f, 0f, owner.stats.elementalType);
            // Projectiles from player-controlled owners hit monsters; those from every other owner
            // hit the player.
            entity.AddUnitTypeFilter(owner.isPlayerControlled ? UnitTypes.Monster : UnitTypes.Player);
        }
        entity.AddProjectileCommand(command);
        entity.AddProjectileLaunchParams(launchParams);
        entity.AddPosition(position);
        entity.AddProjectileTargetPosition(targetPosition);
        return entity;
    }

    public static GameEntity CreateTurretProjectile(this GameContext context, ProjectileLaunchParams launchParams, Vector3 position, Vector3 targetPosition, float speed,
        float percentageDamageToPlayer, float percentageDamageToEnemy, ElementalType damageElement = ElementalType.Arcane)
    {
        // There is no owner, so the stats come from here: zero flat damage, percentage damage on,
        // and a filter that hits both monsters and players.
        var entity = CreateProjectileCommand(context, ProjectileCommand.Spawn, launchParams, null, position, targetPosition);
        entity.AddMoveSpeed(speed);
        entity.AddMoveSpeedMultiplier(1f);
        entity.AddProjectileStats(0, 0, true, percentageDamageToPlayer, percentageDamageToEnemy, damageElement);
        entity.AddUnitTypeFilter(UnitTypes.Monster | UnitTypes.Player);
        return entity;
    }

    public static GameEntity CreateHomeToTargetProjectile(this GameContext context, ProjectileLaunchParams launchParams, GameEntity owner, Vector3 position, GameEntity targetEntity)
    {
        // The starting target position is read from the target's view transform, so the target
        // needs a view.
        var entity = CreateProjectileCommand(context, ProjectileCommand.Spawn, launchParams, owner, position, targetEntity.view.transform.position);
        entity.AddProjectileTargetEntity(targetEntity);
        return entity;
    }

    public static GameEntity CreateProjectileAttack(this GameContext context, GameEntity source, ProjectileLaunchParams launchParams)
    {
        var entity = context.CreateEntity();
        entity.AddProjectileAttack(source);
        entity.AddProjectileLaunchParams(launchParams);
        return entity;
    }

    /// <summary>
    /// Same as CreateProjectileAttack, but flagged as a dash attack.
    /// </summary>
    public static GameEntity CreateDashProjectileAttack(this GameContext context, GameEntity source, ProjectileLaunchParams launchParams)
    {
        var entity = context.CreateEntity();
        entity.isDashAttack = true;
        entity.AddProjectileAttack(source);
        entity.AddProjectileLaunchParams(launchParams);
        return entity;
    }

    /// <summary>
    /// Destroys nothing; it only sets arrivedAtTarget on each projectile's state.
    /// </summary>
    public static void ClearSpawnedProjectiles(this GameContext context)
    {
        foreach (var projectile in context.GetEntities(GameMatcher.Projectile))
        {
            projectile.projectileState.arrivedAtTarget = true;
        }
    }

    public static GameEntity CreateManaText(this GameContext context, Vector3 position, int amount)
    {
        var entity = context.CreateEntity();
        entity.AddPosition(position);
        entity.AddManaAmount(amount);
        return entity;
    }

    /// <summary>
    /// Shows mana text, plays the mana paw sound and spawns the mana VFX at one position, all
    /// through the shared Contexts instance and its game config.
    /// </summary>
    public static void CreateManaRegenVFX(this GameContext context, Vector3 position, int value)
    {
        var gameConfig = Contexts.sharedInstance.config.gameConfig.value;
        Contexts.sharedInstance.game.CreateManaText(position, value);
        Contexts.sharedInstance.audio.CreateSFX(gameConfig.manaPawSFX);
        Contexts.sharedInstance.game.CreateVFX(gameConfig.manaVFXData, position);
    }

    /// <summary>
    /// Replaces each monster's health with the maximum that Utils.GetMaxHealth returns for it.
    /// </summary>
    public static void ResetAllEnemyHP(this GameContext context)
    {
        foreach (var monster in context.GetEntities(GameMatcher.Monster))
        {
            monster.ReplaceHealth(Utils.GetMaxHealth(monster));
        }
    }

    /// <summary>
    /// Calls DoReset on the behaviour held by each damage trigger.
    /// </summary>
    public static void ResetAllDamageTriggers(this GameContext context)
    {
        foreach (var trigger in context.GetEntities(GameMatcher.DamageTrigger))
        {
            trigger.damageTrigger.value.DoReset();
        }
    }
}
