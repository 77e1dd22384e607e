/*
 * Static helpers that scripted game logic calls to reach the shared Entitas contexts. They find
 * player and quest entities, move units with or without the physics and camera in step, and map
 * names and scene types to enums. They also steer the ProCamera2D camera with DOTween, toggle
 * game-state flags, spawn gold and experience drops and level unit stats. Almost every method
 * reads or writes Contexts.sharedInstance, so the contexts and the camera singleton must already
 * exist. CameraLookAt leaves ProCamera2D disabled and CameraUnlook re-enables it, so the two are
 * meant to be used as a pair.
 */
using HutongGames.PlayMaker;
using System;
using System.Linq;
using UnityEngine;
using CatQuest.Data;
using CQ2;
using DG.Tweening;
using Com.LuisPedroFonseca.ProCamera2D;
using UpdateType = DG.Tweening.UpdateType;
using Rewired;
using CatQuest;

public class ScriptingUtils
{
    /// <summary>
    /// Turns two booleans into a unit diagonal by normalizing (±1, ±1), so faceRight=true,
    /// faceBack=false gives about (0.707, -0.707); it never returns a purely horizontal or vertical
    /// facing.
    /// </summary>
    public static Vector2 GetFacing(bool faceRight, bool faceBack)
    {
        Vector2 facing = new Vector2(faceRight ? 1 : -1, faceBack ? 1 : -1);
        return facing.normalized;
    }

    public static GameEntity GetPlayerEntity(PlayerCharacter playerCharacter)
    {
        return Contexts.sharedInstance.game.GetEntityWithPlayerCharacter(playerCharacter);
    }

    public static GameEntity GetPlayerEntity(int playerId)
    {
        return Contexts.sharedInstance.game.GetEntityWithPlayerId(playerId);
    }

    /// <summary>
    /// Registers the entity as a quest unit keyed by the FSM variable name, so GetUnitInContext and
    /// DestroyUnitInContext can find it later by that same string.
    /// </summary>
    public static void StoreUnitInContext(string fsmVariableName, QuestID questID, GameEntity entity)
    {
        Contexts.sharedInstance.quest.CreateQuestUnit(fsmVariableName, questID, entity);
    }

    public static QuestEntity GetUnitInContext(string fsmVariableName)
    {
        return Contexts.sharedInstance.quest.GetEntityWithQuestUnitFsmVariableName(fsmVariableName);
    }

    public static void DestroyUnitInContext(string fsmVariableName)
    {
        QuestEntity unit = GetUnitInContext(fsmVariableName);
        // A name with no registered unit is a no-op rather than an error.
        if (unit != null) unit.Destroy();
    }

    /// <summary>
    /// Sets only a teleport command component and the facing, leaving the move to whatever reacts
    /// to that command; TeleportToPortal and TeleporterTeleport instead write positions
    /// immediately.
    /// </summary>
    public static void Teleport(GameEntity entity, Vector3 position, Vector2 facing)
    {
        entity.ReplaceTeleportCommand(position);
        entity.facing.value = facing;
    }

    public static void TeleportToPortal(GameEntity entity, Vector3 position, Vector2 facing)
    {
        UnitViewController vc = entity.unitViewController.value;
        // Kills DOTween tweens on the rigidbody first, so a running movement tween stops writing
        // its position after the jump.
        vc.rb.DOKill();
        // The rigidbody, the view transform and the position component are all written, so
        // physics, rendering and the ECS agree on the new spot in the same frame.
        vc.rb.position = position;
        entity.view.transform.position = position;
        entity.position.value = position;
        entity.facing.value = facing;
        // Sets CannotTriggerPortal on arrival; nothing in this class clears it.
        entity.unitFlags.value |= UnitFlags.CannotTriggerPortal;

        // Only a camera-followed, non-AI player recentres the camera, which snaps to the new
        // targets' midpoint instead of panning.
        if (entity.hasCameraFollowTarget && !entity.isAIPlayer)
        {
            ProCamera2D.Instance.RecalculateTargetsMidPoint();
            ProCamera2D.Instance.CenterOnTargets();
        }
    }

    /// <summary>
    /// Single-slot buffer shared by every TeleporterTeleport call, so the overlap query allocates
    /// nothing; with one slot, only the first overlapping trigger is ever inspected.
    /// </summary>
    static Collider2D[] colliders = new Collider2D[1];

    /// <summary>
    /// Performs the same immediate move as TeleportToPortal but without the portal flag; instead it
    /// inspects the destination for triggers and then cancels charge and roll.
    /// </summary>
    public static void TeleporterTeleport(GameEntity e, Vector3 position, Vector2 facing)
    {
        UnitViewController vc = e.unitViewController.value;
        vc.rb.DOKill();
        vc.rb.position = position;
        e.view.transform.position = position;
        e.position.value = position;
        e.facing.value = facing;

        if (e.hasCameraFollowTarget && !e.isAIPlayer)
        {
            ProCamera2D.Instance.RecalculateTargetsMidPoint();
            ProCamera2D.Instance.CenterOnTargets();
        }

        Vector2 origin = position;
        // The probe uses the unit's own collider radius and the trigger layer mask, so it finds
        // triggers the unit overlaps while standing at the destination.
        float checkRadius = e.unitViewController.value.rbCollider.radius;

        int numColliders = Physics2D.OverlapCircleNonAlloc(origin, checkRadius, colliders, Constants.LayerMask.Trigger);

        if (numColliders > 0)
        {
            GameObject go = colliders[0].gameObject;
            // If that first trigger is a portal, checkpoint or interactable, the unit gets
            // CannotTriggerInteractable; any other trigger leaves the flags unchanged.
            if (go.GetComponent<PortalTrigger>() != null || go.GetComponent<CheckpointTrigger>() != null || go.GetComponent<Interactable>() != null)
            {
                e.unitFlags.value |= UnitFlags.CannotTriggerInteractable;
            }
        }

        // Any charge or roll in progress is cleared, so neither state survives the teleport.
        if (e.hasCharge)
        {
            e.RemoveCharge();
        }
        if (e.hasRollCommand)
        {
            e.RemoveRollCommand();
        }
    }

    public static bool IsTriggerUnlocked(GameTrigger trigger)
    {
        // A trigger with no required key is always unlocked; otherwise the result depends on
        // whether the game state holds that key.
        if (trigger.requiredKey == null)
            return true;

        GameStateContext gameState = Contexts.sharedInstance.gameState;
        bool unlocked = gameState.PlayerHasKey(trigger.requiredKey);
        return unlocked;
    }

    /// <summary>
    /// Picks the type from the name's suffix, compared ordinally and case-sensitively against each
    /// enum member's name in a fixed order; for example, a name ending in Shooter gives Shooter. A
    /// name ending in Flying2 does not end in Flying, so the order does not shadow Flying2. A name
    /// matching no suffix throws.
    /// </summary>
    public static MonsterType GetMonsterTypeFromName(string name)
    {
        if (name.EndsWith(MonsterType.Basic.ToString(), StringComparison.Ordinal))
        {
            return MonsterType.Basic;
        }
        if (name.EndsWith(MonsterType.Flying.ToString(), StringComparison.Ordinal))
        {
            return MonsterType.Flying;
        }
        if (name.EndsWith(MonsterType.Flying2.ToString(), StringComparison.Ordinal))
        {
            return MonsterType.Flying2;
        }
        if (name.EndsWith(MonsterType.Shooter.ToString(), StringComparison.Ordinal))
        {
            return MonsterType.Shooter;
        }
        if (name.EndsWith(MonsterType.Dragon.ToString(), StringComparison.Ordinal))
        {
            return MonsterType.Dragon;
        }
        if (name.EndsWith(MonsterType.Water.ToString(), StringComparison.Ordinal))
        {
            return MonsterType.Water;
        }
        if (name.EndsWith(MonsterType.Humanoid.ToString(), StringComparison.Ordinal))
        {
            return MonsterType.Humanoid;
        }
        if (name.EndsWith(MonsterType.Aelius.ToString(), StringComparison.Ordinal))
        {
            return MonsterType.Aelius;
        }
        else
            throw new Exception(string.Format("Cannot get MonsterType, prefab does not have a proper name {0}", name));
    }

    public static EquippedItem GetEquippedItemOnCharacter(PlayerCharacter character, EquipmentPartType equipmentPartType)
    {
        var equippedItems = Contexts.sharedInstance.gameState.equippedItems;
        // Any character other than Cat reads the dog's array, and the part type's integer value is
        // the index, so the array needs a slot for every part type.
        EquippedItem[] items = character == PlayerCharacter.Cat ? equippedItems.cat : equippedItems.dog;
        return items[(int)equipmentPartType];
    }

    public static SpellAttained[] GetEquippedSpellsOnCharacter(PlayerCharacter character)
    {
        var equippedSpells = Contexts.sharedInstance.gameState.equippedSpells;
        return character == PlayerCharacter.Cat ? equippedSpells.catSpells : equippedSpells.dogSpells;
    }

    public static SceneType GetCurrentSceneType()
    {
        return Contexts.sharedInstance.framework.sceneType.value;
    }

    /// <summary>
    /// Prefixes are tested before the Subscene check, so a name such as CaveSubscene resolves to
    /// Cave. Subscene matches anywhere in the name, and anything unmatched gives None.
    /// </summary>
    public static SceneType GetSceneTypeFromName(string sceneName)
    {
        if (sceneName.StartsWith("Cave", StringComparison.Ordinal))
            return SceneType.Cave;
        if (sceneName.StartsWith("Ruins", StringComparison.Ordinal))
            return SceneType.Ruins;
        if (sceneName.StartsWith("Tomb", StringComparison.Ordinal))
            return SceneType.Tomb;
        if (sceneName.StartsWith("Interior", StringComparison.Ordinal))
            return SceneType.Interior;
        if (sceneName.StartsWith("MainOverworld", StringComparison.Ordinal))
            return SceneType.Overworld;
        if (sceneName.StartsWith("ZeroDimension", StringComparison.Ordinal))
            return SceneType.ZeroDimension;
        if (sceneName.Contains("Subscene"))
            return SceneType.Subscene;
        else
            return SceneType.None;
    }

    /// <summary>
    /// Hides trackers and disables ProCamera2D so it stops positioning the camera, then tweens the
    /// game camera directly to the target. The target is raised by ProCamera2D's OffsetY and its z
    /// is pinned to -3.5. SetUpdate(Late, true) runs the tween in late update and independent of
    /// Time.timeScale, so it still plays while time is scaled to zero. ProCamera2D stays disabled
    /// afterwards.
    /// </summary>
    public static void CameraLookAt(Vector3 targetPosition, float duration, Ease ease, TweenCallback onComplete)
    {
        Contexts.sharedInstance.gUI.gUIBase.value.SetTrackersVisible(false);
        ProCamera2D.Instance.enabled = false;
        targetPosition.y += ProCamera2D.Instance.OffsetY;
        targetPosition.z = -3.5f;
        ProCamera2D.Instance.GameCamera.transform.DOMove(targetPosition, duration).SetEase(ease).SetUpdate(UpdateType.Late, true).OnComplete(onComplete);

        // The offset target, not the raw one, is stored as the world grid's active position.
        Contexts.sharedInstance.worldGrid.ReplaceWorldGridActivePosition(targetPosition);
    }

    /// <summary>
    /// Returns the camera to the midpoint of ProCamera2D's targets by reusing CameraLookAt, which
    /// again adds OffsetY and records the grid position. When the tween finishes, it undoes
    /// CameraLookAt's side effects.
    /// </summary>
    public static void CameraUnlook(float duration, Ease ease, TweenCallback onComplete)
    {
        ProCamera2D.Instance.RecalculateTargetsMidPoint();
        CameraLookAt(ProCamera2D.Instance.TargetsMidPoint, duration, ease, delegate
        {
            Contexts.sharedInstance.gUI.gUIBase.value.SetTrackersVisible(true);
            ProCamera2D.Instance.enabled = true;
            // Snaps ProCamera2D's own state to where the tween left the camera, so re-enabling it
            // does not start from a stale position.
            ProCamera2D.Instance.MoveCameraInstantlyToPosition(ProCamera2D.Instance.GameCamera.transform.position);
            
            // The caller's callback runs before the grid active position is removed, so the
            // callback can still read that position.
            if (onComplete != null) {
                onComplete();
            }
            if (Contexts.sharedInstance.worldGrid.hasWorldGridActivePosition) {
                Contexts.sharedInstance.worldGrid.RemoveWorldGridActivePosition();
            }
        });
    }

    public static void ApplySpellEffectTint(GameEntity target, OverTimeEffect effect, float duration = 0)
    {
        // Returns without doing anything when the effect has no tint or the target has no view
        // controller.
        if (effect.tint == null || !target.hasUnitViewController) return;

        Color color = effect.tint.color;
        target.unitViewController.value.model.tinter.ApplyTint(color, duration, Ease.Linear);
    }

    public static void RemoveSpellEffectTint(GameEntity target, OverTimeEffect effect, float duration = 0)
    {
        // Also bails out when the model reference is missing or destroyed, since a destroyed Unity
        // object converts to false.
        if (effect.tint == null || !target.hasUnitViewController || !target.unitViewController.value.model) return;

        Color color = effect.tint.color;
        target.unitViewController.value.model.tinter.RemoveTint(color, duration, Ease.Linear);
    }

    public static CQ2.Environment GetEnvironmentForSceneType(SceneType sceneType)
    {
        // Overworld, None and any unlisted type fall through to Grassland; GetEnvironment handles
        // Overworld separately before reaching here.
        switch (sceneType)
        {
            case SceneType.Cave:
                return CQ2.Environment.Cave;
            case SceneType.Ruins:
                return CQ2.Environment.Ruins;
            case SceneType.Tomb:
                return CQ2.Environment.Tomb;
            case SceneType.Interior:
                return CQ2.Environment.Interior;
            case SceneType.Subscene:
                return CQ2.Environment.Subscene;
            case SceneType.ZeroDimension:
                return CQ2.Environment.ZeroDimension;
            default:
                return CQ2.Environment.Grassland;
        }
    }

    /// <summary>
    /// None means the current scene type is used. In the overworld the environment depends on the
    /// two players' average y: p1 y=-10 and p2 y=4 average -3, giving Grassland, while an average
    /// of 0 or more gives Desert.
    /// </summary>
    public static CQ2.Environment GetEnvironment(Vector3 p1Pos, Vector3 p2Pos, SceneType sceneType = SceneType.None)
    {
        if (sceneType == SceneType.None)
            sceneType = GetCurrentSceneType();

        if (sceneType == SceneType.Overworld)
        {
            float avgY = (p1Pos.y + p2Pos.y) / 2f;
            return avgY < 0 ? CQ2.Environment.Grassland : CQ2.Environment.Desert;
        }

        return GetEnvironmentForSceneType(sceneType);
    }

    /// <summary>
    /// Applies the overworld split to one position without consulting the scene type.
    /// </summary>
    public static CQ2.Environment GetEnvironment(Vector3 position)
    {
        return position.y < 0 ? CQ2.Environment.Grassland : CQ2.Environment.Desert;
    }

    public static void TriggersOff()
    {
        // Each flag toggle reads the flags, sets or unsets one flag and writes the result back
        // with Replace, so Entitas sees the change as a component replacement rather than an
        // in-place edit.
        var flags = Contexts.sharedInstance.gameState.gameStateFlags.value;
        flags = flags.SetGameStateFlag(GameStateFlags.TriggersOff);
        Contexts.sharedInstance.gameState.ReplaceGameStateFlags(flags);
    }

    public static void TriggersOn()
    {
        var flags = Contexts.sharedInstance.gameState.gameStateFlags.value;
        flags = flags.UnsetGameStateFlag(GameStateFlags.TriggersOff);
        Contexts.sharedInstance.gameState.ReplaceGameStateFlags(flags);
    }

    public static void MonsterChestOn()
    {
        var flags = Contexts.sharedInstance.gameState.gameStateFlags.value;
        flags = flags.UnsetGameStateFlag(GameStateFlags.MonsterChestOff);
        Contexts.sharedInstance.gameState.ReplaceGameStateFlags(flags);
    }

    public static void MonsterChestOff()
    {
        var flags = Contexts.sharedInstance.gameState.gameStateFlags.value;
        flags = flags.SetGameStateFlag(GameStateFlags.MonsterChestOff);
        Contexts.sharedInstance.gameState.ReplaceGameStateFlags(flags);
    }

    public static void SpawnDrops(UnitData data, int level, Vector3 position)
    {
        var config = Contexts.sharedInstance.config.gameConfig.value;
        GameStateContext gameStateContext = Contexts.sharedInstance.gameState;

        // create gold drops
        if (data.numberGoldOrbsDropped > 0 && data.baseGoldDrop > 0)
        {
            int goldDropAmount = Formula.GetGoldDropAmount(level, data.baseGoldDrop);
            // New Game Plus scales the gold total and rounds up; for example, 10 gold with a 1.5
            // multiplier becomes 15.
            if (gameStateContext.isNewGamePlus)
            {
                float goldDropMul = Contexts.sharedInstance.config.gameConfig.value.newGamePlusSettings.monsterGoldDropMultiplier;
                goldDropAmount = Mathf.CeilToInt(goldDropAmount * goldDropMul);
            }

            // Each orb's share is rounded down, so the orbs add up to at most the total: 10 gold
            // over 3 orbs gives three orbs of 3, totalling 9.
            int individualOrbAmount = Mathf.FloorToInt(goldDropAmount / data.numberGoldOrbsDropped);
            for (int i = 0; i < data.numberGoldOrbsDropped; i++)
            {
                Contexts.sharedInstance.game.CreateCollectibleDrop(Collectible.CollectibleType.GOLD, position, individualOrbAmount, true);
            }
        }

        // The experience multiplier is chosen even when no experience drops; New Game Plus uses
        // its own per-level multiplier in place of the normal one.
        float expDropMul = gameStateContext.isNewGamePlus ? config.newGamePlusSettings.monsterExpDropMultiplierPerLevel : config.expDropMultiplierPerLevel;

        // create exp drops
        if (data.numberExpOrbsDropped > 0 && data.baseExpDrop > 0)
        {
            int expDropAmount = Formula.GetExpDropAmount(level, data.baseExpDrop, expDropMul);
            // Rounded down the same way as gold, so any remainder is not paid out.
            int individualOrbAmount = Mathf.FloorToInt(expDropAmount / data.numberExpOrbsDropped);
            for (int i = 0; i < data.numberExpOrbsDropped; i++)
            {
                Contexts.sharedInstance.game.CreateCollectibleDrop(Collectible.CollectibleType.EXP, position, individualOrbAmount, true);
            }
        }
    }

    /// <summary>
    /// Recomputes base health, attack and magic for the given level from the unit data, then sets
    /// current health to the resulting maximum, so calling it also fully heals the unit.
    /// </summary>
    public static void UpdateUnitStats(GameEntity entity, int level)
    {
        var config = Contexts.sharedInstance.config.gameConfig.value;

        UnitData unitData = entity.unit.data;

        // Players use the player growth multipliers; monsters use the monster ones, or the
        // override set when their unit data asks for it.
        float healthMultiplier = entity.isMonster ? GetMonsterHealthGrowthMultiplier(unitData, config) : config.playerHealthGrowthMultiplier;
        float attackMultiplier = entity.isMonster ? GetMonsterAttackGrowthMultiplier(unitData, config) : config.playerAttackGrowthMultiplier;
        float magicMultiplier = entity.isMonster ? GetMonsterMagicGrowthMultiplier(unitData, config) : config.playerMagicGrowthMultiplier;

        // set the base stats with level multiplier applied
        entity.stats.health.baseValue = Formula.GetStatValue(unitData.health, healthMultiplier, level);
        entity.stats.attack.baseValue = Formula.GetStatValue(unitData.attack, attackMultiplier, level);
        entity.stats.magic.baseValue = Formula.GetStatValue(unitData.magic, magicMultiplier, level);

        // fill entity health
        entity.health.value = Utils.GetMaxHealth(entity);
    }

    /// <summary>
    /// Each of these three helpers picks the default or the override multiplier using the single
    /// overrideGrowthMultipliers flag, so overriding one stat overrides all three.
    /// </summary>
    static float GetMonsterHealthGrowthMultiplier(UnitData unitData, GameConfigData configData)
    {
        return (!unitData.overrideGrowthMultipliers) ? configData.monsterHealthGrowthMultiplier : configData.overrideMonsterHealthGrowthMultiplier;
    }

    static float GetMonsterAttackGrowthMultiplier(UnitData unitData, GameConfigData configData)
    {
        return (!unitData.overrideGrowthMultipliers) ? configData.monsterAttackGrowthMultiplier : configData.overrideMonsterAttackGrowthMultiplier;
    }

    static float GetMonsterMagicGrowthMultiplier(UnitData unitData, GameConfigData configData)
    {
        return (!unitData.overrideGrowthMultipliers) ? configData.monsterMagicGrowthMultiplier : configData.overrideMonsterMagicGrowthMultiplier;
    }

    public static Platform GetPlatform()
    {
        Platform platform = Platform.Unsupported;
        // Editor and player builds on macOS and Windows map to the same platform; any runtime not
        // listed returns Unsupported.
        switch (Application.platform)
        {
            case RuntimePlatform.OSXPlayer:
            case RuntimePlatform.OSXEditor:
                platform = Platform.MacOS;
                break;

            case RuntimePlatform.WindowsPlayer:
            case RuntimePlatform.WindowsEditor:
                platform = Platform.Windows;
                break;

            case RuntimePlatform.PS4:
                platform = Platform.PS4;
                break;

            case RuntimePlatform.Switch:
                platform = Platform.Switch;
                break;

            case RuntimePlatform.XboxOne:
                platform = Platform.XboxOne;
                break;

            case RuntimePlatform.IPhonePlayer:
                platform = Platform.iOS;
                break;

            case RuntimePlatform.Android:
                platform = Platform.Android;
                break;

            case RuntimePlatform.tvOS:
                platform = Platform.tvOS;
                break;

            default:
                platform = Platform.Unsupported;
                break;
        }
        return platform;
    }

    public static bool IsKBMAssignedToPlayer(int playerID)
    {
        // Asks Rewired for the player with this id and reports whether a keyboard or a mouse is
        // assigned to it; either one alone is enough.
        Player player = ReInput.players.GetPlayer(playerID);
        return player.controllers.hasKeyboard || player.controllers.hasMouse;
    }
}
