/*
 * Handles a downed player in two-player play. When enough players are killed at once, it clears
 * all revive state and stops. When exactly one is down and its death animation has ended, it adds
 * to a revive count every interval. The rate depends on whether both players are out of combat and
 * the living one is unsensed, or the two stand close together. Reaching the required count clears
 * the killed state, grants timed invulnerability and restores part of max health.
 */
using System.Collections.Generic;
using CatQuest.Utilities;
using DG.Tweening;
using Entitas;
using UnityEngine;

public class PlayerReviveSystem : IExecuteSystem {
    private readonly FrameworkContext frameworkContext;
    private readonly ConfigContext configContext;
    private readonly GameContext gameContext;
    private readonly IGroup<GameEntity> group;
    private List<GameEntity> entities = new List<GameEntity>();
    /// <summary>
    /// Time accumulated toward the next revive count step; it resets whenever the revive condition
    /// switches.
    /// </summary>
    private float elapsedTime;
    /// <summary>
    /// Whether the last frame counted as reviving, so a switch can be detected.
    /// </summary>
    private bool companionWasBeingRevived;

    public PlayerReviveSystem(Contexts contexts) {
        frameworkContext = contexts.framework;
        configContext = contexts.config;
        gameContext = contexts.game;
        group = gameContext.GetGroup(GameMatcher.AllOf(GameMatcher.PlayerControlled, GameMatcher.Killed));
    }
    
    public void Execute() {
        /**
         * Check if the game should end instead
         */
        group.GetEntities(entities);
        // Game over: every killed player loses its revive count and the reviving tint, and the
        // close-friend state is cleared.
        if (entities.Count >= GameOverHelper.DeathCountTillGameOver) {
            //Game over
            foreach (var e in entities) {
                if (e.hasReviveCount) {
                    e.RemoveReviveCount();
                    e.unitViewController.value.model.tinter.RemoveTint(
                        configContext.gameConfig.value.colors.revivingState.color);
                }
            }
            Contexts.sharedInstance.gameState.isFriendlyReviveEffect = false;
            return;
        }
        
        if (entities.Count == 1) {
            GameEntity playerEntity = group.GetSingleEntity();
            // Counting waits until the death animation has finished.
            if (!Utils.HasUnitFlag(playerEntity.unitFlags.value, UnitFlags.DieAnimEnded)) {
                return;
            }
            if (!playerEntity.hasReviveCount) {
                playerEntity.AddReviveCount(0);
            }
            
            //There is only one player entity. Display some cool feedback
            GameEntity p1 = Contexts.sharedInstance.game.GetEntityWithPlayerId(0);
            // p1 and p2 come from player ids 0 and 1, so both players must exist while one is
            // down.
            GameEntity p2 = Contexts.sharedInstance.game.GetEntityWithPlayerId(1);
            
            
            bool isCloseFriend = Vector3.Distance(p1.position.value,p2.position.value) <=
                                 configContext.gameConfig.value.closeFriendReviveDistance;
            // The tint changes only when the close-friend state flips, which
            // isFriendlyReviveEffect remembers between frames.
            if (isCloseFriend != Contexts.sharedInstance.gameState.isFriendlyReviveEffect) {
                if (isCloseFriend) {
                    //entered close revive distance tint player
                    playerEntity.unitViewController.value.model.tinter.ApplyTint(
                        configContext.gameConfig.value.colors.revivingState.color);
                }
                else {
                    //Remove tint since the player will be further away or dead that the revive will be canceled
                    playerEntity.unitViewController.value.model.tinter.RemoveTint(
                        configContext.gameConfig.value.colors.revivingState.color);       
                }
            }

            Contexts.sharedInstance.gameState.isFriendlyReviveEffect = isCloseFriend;
            /**
             * Check are players are in peaceful.
             * If they are not bothered, make the other companio revive faster.
             * If close friend is close by, make the other companion revive
             * faster too
             */
            bool isOutOfCombat = !p1.isInCombatMode && !p2.isInCombatMode;
            // Sensing is checked on the living player: if p1 is killed it looks at p2, otherwise
            // at p1.
            var sensers = p1.isKilled ? 
                Contexts.sharedInstance.combat.GetEntityWithSensedBy(p2):
                Contexts.sharedInstance.combat.GetEntityWithSensedBy(p1);
            bool isSensed = sensers != null && sensers.sensedBy.sources.Count > 0;
            // Reviving goes on when both players are out of combat and the living one is unsensed,
            // or when the friend is close.
            bool isBeingRevived = (isOutOfCombat && !isSensed) || isCloseFriend;   
            bool isStateChanged = companionWasBeingRevived ^ isBeingRevived;
            companionWasBeingRevived = isBeingRevived;
            
            // Any switch between reviving and not reviving restarts the interval and skips this
            // frame.
            if (isStateChanged) {
                elapsedTime = 0;
                return;
            }
            
            float delta = frameworkContext.timeService.value.deltaTime;
            elapsedTime += delta;
            if (elapsedTime >= configContext.gameConfig.value.reviveCountInterval) {
                elapsedTime -= configContext.gameConfig.value.reviveCountInterval;
                //get associated count
                int friendlyReviveCount = configContext.gameConfig.value.normalReviveRate;
                float healthPercentage = configContext.gameConfig.value.normalReviveHealthPercentage;
                if (isOutOfCombat && !isSensed) {
                    friendlyReviveCount = configContext.gameConfig.value.outOfCombatReviveRate;
                    healthPercentage = configContext.gameConfig.value.outOfCombatReviveHealthPercentage;
                } else if (isCloseFriend) {
                    friendlyReviveCount = configContext.gameConfig.value.closeFriendReviveRate;
                }

                // The count never drops below zero, and replacing only on a change avoids a
                // needless component replacement.
                int value = Mathf.Max(0, playerEntity.reviveCount.value + friendlyReviveCount);
                if (value != playerEntity.reviveCount.value) {
                    playerEntity.ReplaceReviveCount(value);
                }

                if (isCloseFriend) {
                    Contexts.sharedInstance.audio.CreateSFX(configContext.gameConfig.value.friendlyReviveSFX);
                    gameContext.CreateVFX(configContext.gameConfig.value.reviveVFXData, playerEntity.position.value);
                }

                //If the player has been revived, do the revive flow
                if (playerEntity.reviveCount.value >= configContext.gameConfig.value.reviveCountRequired) {
                    playerEntity.isKilled = false;
                    playerEntity.isRevived = true;
                    //revive the player
                    //remove kill state
                    playerEntity.unitFlags.value = Utils.UnsetUnitFlag(playerEntity.unitFlags.value,
                        UnitFlags.DieAnimStarted | UnitFlags.DieAnimEnded);
                    // The death animation flags are cleared and CannotTakeDamage is set now; the
                    // timed command gets the same flag with the invulnerability duration.
                    playerEntity.unitFlags.value = Utils.SetUnitFlag(playerEntity.unitFlags.value,
                        UnitFlags.CannotTakeDamage);
                    //invul time
                    gameContext.CreateTimedSetUnitFlagCommand(
                        playerEntity, UnitFlags.CannotTakeDamage, configContext.gameConfig.value.reviveInvulDuration);
                    // Health is a floored share of max health, at least 1: a share of 0.5 with 75
                    // max health gives 37.
                    int revivedHealth = Mathf.Max(1, Mathf.FloorToInt(healthPercentage * Utils.GetMaxHealth(playerEntity)));
                    playerEntity.ReplaceHealth(revivedHealth);
                    playerEntity.RemoveReviveCount();
                    
                    //Revert the revive visual effect to normal state
                    playerEntity.unitViewController.value.model.tinter.RemoveTint(
                        configContext.gameConfig.value.colors.revivingState.color);
                    Contexts.sharedInstance.gameState.isFriendlyReviveEffect = false;
                }
            }
        }
    }
}
