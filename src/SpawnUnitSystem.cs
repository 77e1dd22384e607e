/*
 * Turns each entity holding both a spawn command and unit data into a live unit. It attaches
 * movement, size, a weapon, stats, health, mana, position and flags, then branches on player
 * control. It applies the spawn level last and removes the spawn command, so the entity is
 * processed once per command. Apart from stats, which are kept when already present, every
 * component is attached with Add, so the entity must not already hold any of them; Entitas throws
 * when an existing component is added.
 */
using System.Collections.Generic;
using Entitas;
using Viking.Logic;
using UnityEngine;
using Com.LuisPedroFonseca.ProCamera2D;
using CatQuest;

public class SpawnUnitSystem : ReactiveSystem<GameEntity> {
    FrameworkContext frameworkContext;
    ConfigContext configContext;
    GameStateContext gameStateContext;

    public SpawnUnitSystem(Contexts contexts) : base(contexts.game) {
        frameworkContext = contexts.framework;
        configContext = contexts.config;
        gameStateContext = contexts.gameState;
    }

    protected override void Execute(List<GameEntity> entities) {
        foreach (var e in entities) {
            e.AddMoveSpeed(0);
            e.AddMoveDirection(new Vector2(0, 0));
            e.AddSize(e.unit.data.size);
            // The weapon comes from the shared game config, chosen by whether the unit data is
            // ranged.
            if (e.unit.data.isRanged) {
                e.AddWeapon(configContext.gameConfig.value.weaponSettings.logicalRangedWeapon);
            } else {
                e.AddWeapon(configContext.gameConfig.value.weaponSettings.logicalMeleeWeapon);
            }

            // Stats that already exist are kept as they are. Otherwise they are built from unit
            // data. The entries are positional and many share a type, so their order must match
            // the AddStats parameter list exactly.
            if (e.hasStats == false) {
                e.AddStats(
                    new IntStat(e.unit.data.health, 1, int.MaxValue),
                    new IntStat(e.unit.data.mana, 1, int.MaxValue),
                    new IntStat(e.unit.data.attack, 1, int.MaxValue),
                    new IntStat(e.unit.data.magic, 1, int.MaxValue),
                    new IntStat(e.unit.data.defence, 0, int.MaxValue),

                    new IntStat(0, int.MinValue, int.MaxValue),

                    new FloatStat(e.unit.data.moveSpeed, 0, float.MaxValue),
                    new FloatStat(e.unit.data.rollDistance, 0, float.MaxValue),

                    new IntStat(100, 0, 100),
                    new IntStat(0, -100, 600),

                    new IntStat(e.unit.data.fireElementResistance, int.MinValue, 100),
                    new IntStat(e.unit.data.iceElementResistance, int.MinValue, 100),
                    new IntStat(e.unit.data.lightningElementResistance, int.MinValue, 100),
                    new IntStat(e.unit.data.arcaneElementResistance, int.MinValue, 100),
                    new IntStat(e.unit.data.physicalResistance, int.MinValue, 100),
                    new IntStat(e.unit.data.royalResistance, int.MinValue, 100),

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
                    e.unit.data.elementalType
                );
            }

            // Health starts at the value Utils.GetMaxHealth returns for the entity, which by now
            // has stats attached.
            e.AddHealth(Utils.GetMaxHealth(e));
            // Units with zero or negative base mana get no Mana component.
            if (e.unit.data.mana > 0) {
                e.AddMana(e.unit.data.mana);
            }

            // The spawn point is used for both a teleport command and the position;
            // TeleportUnitSystem later moves the view and rigidbody there once they exist.
            e.AddTeleportCommand(e.spawnCommand.position);
            e.AddPosition(e.spawnCommand.position);
            e.AddFacing(e.spawnCommand.facing);
            e.AddUnitFlags(UnitFlags.None);
            e.AddSpellFlags(SpellFlags.None);

            // Player-controlled units get defence, passive stats and charge and attack ranges from
            // the global config. Other units become moving grid elements with the attack range
            // from their own data.
            if (e.isPlayerControlled) {
                int maxDefence = Utils.GetMaxDefence(e);
                e.AddDefence(maxDefence);
                e.AddPassiveStats(
                    new IntStat(0, int.MinValue, int.MaxValue),
                    new IntStat(0, int.MinValue, int.MaxValue),
                    new IntStat(0, int.MinValue, int.MaxValue),
                    new IntStat(0, int.MinValue, int.MaxValue),
                    new IntStat(0, int.MinValue, int.MaxValue),
                    new IntStat(0, int.MinValue, int.MaxValue),
                    new IntStat(0, int.MinValue, int.MaxValue),
                    new IntStat(0, int.MinValue, int.MaxValue),
                    new IntStat(0, int.MinValue, int.MaxValue)
                );

                // Only a human player snaps the camera; an AI-controlled player spawns without
                // moving it.
                if (!e.isAIPlayer) {
                    // Instantly move camera to the player spawn location
                    frameworkContext.cameraService.value.MoveCameraInstantlyToPosition(e.spawnCommand.position);
                }

                e.isActive = true;
                e.AddChargeRange(configContext.gameConfig.value.normalWeaponChargeRange);
                e.AddAttackRange(configContext.gameConfig.value.normalWeaponAttackRange);
            } else {
                e.isGridElement = true;
                e.isMovingGridElement = true;
                e.AddAttackRange(e.unit.data.attackRange);
            }

            // The level is applied after all stats are attached, so ScriptingUtils.UpdateUnitStats
            // sees the full stat set.
            int level = e.spawnCommand.level;
            e.AddUnitLevel(level);
            ScriptingUtils.UpdateUnitStats(e, level);

            // For players, base mana is replaced by Formula.GetPlayerMaxMana from the unit's mana
            // and the spells attained. Current mana is then set to the resulting stat value,
            // overriding the amount given at AddMana.
            if (e.isPlayerControlled) {
                e.stats.mana.baseValue = Formula.GetPlayerMaxMana(e.unit.data.mana, Contexts.sharedInstance.gameState.spellsAttainedList.value);
                e.mana.value = e.stats.mana.Value;
            }

            // Removing the command means the entity no longer matches the collector or filter
            // until a new spawn command is added.
            e.RemoveSpawnCommand();
        }
    }

    protected override bool Filter(GameEntity entity) {
        // Rechecked because a collected entity may lose either component before Execute runs.
        return entity.hasSpawnCommand && entity.hasUnit;
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context) {
        return context.CreateCollector(GameMatcher.AllOf(GameMatcher.SpawnCommand, GameMatcher.Unit));
    }
}
