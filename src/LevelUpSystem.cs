/*
 * Levels the players up whenever an entity joins the game-state Experience group; the subscription
 * is made in Initialize and dropped in TearDown. Execute spends experience on as many levels as it
 * covers, up to level 999. It then recomputes both players' base health, attack and magic and
 * refills living players with feedback effects. Finally it stores the new level and leftover
 * experience and saves progress.
 */
using Entitas;
using UnityEngine;
using CatQuest.Data;
using CatQuest;

public sealed class LevelUpSystem : IInitializeSystem, ITearDownSystem
{
    readonly GameStateContext gameStateContext;
    readonly GameContext gameContext;
    readonly GameConfigData configData;
    readonly IGroup<GameStateEntity> entities;

    public LevelUpSystem(Contexts contexts)
    {
        this.gameStateContext = contexts.gameState;
        this.gameContext = contexts.game;
        this.configData = contexts.config.gameConfig.value;
        this.entities = this.gameStateContext.GetGroup(GameStateMatcher.Experience);
    }

    public void Initialize()
    {
        this.entities.OnEntityAdded += this.Entities_OnEntityAdded;
    }

    public void TearDown()
    {
        this.entities.OnEntityAdded -= this.Entities_OnEntityAdded;
    }

    private void Entities_OnEntityAdded(IGroup<GameStateEntity> group, GameStateEntity entity, int index, IComponent component)
    {
        Execute();
    }

    public void Execute()
    {
        int level = this.gameStateContext.level.value;
        int expToNextLevel = Formula.GetExpToNextLevel(level);
        int experience = this.gameStateContext.experience.value;
        bool shouldLevelUp = false;

        // The test is strictly greater, so experience exactly at the threshold does not level up.
        // Example: if the formula gave 100 for level 1 and 120 for level 2, then 250 experience at
        // level 1 ends at level 3 with 30 left.
        while (experience > expToNextLevel)
        {
            // At the cap, experience is limited to the level-999 threshold and the loop ends. If
            // the level was already 999 on entry, shouldLevelUp stays false and nothing is stored.
            if (level >= 999)
            {
                level = 999;
                experience = Mathf.Min(experience, Formula.GetExpToNextLevel(999));
                break;
            }
            else
            {
                shouldLevelUp = true;
                level++;
                experience -= expToNextLevel;
                expToNextLevel = Formula.GetExpToNextLevel(level);
            }
        }

        if (shouldLevelUp)
        {
            // Player ids 0 and 1 are both levelled, and each lookup is used without a null check,
            // so both players must exist.
            LevelUp(0, level);
            LevelUp(1, level);
            Contexts.sharedInstance.audio.CreateSFX(Contexts.sharedInstance.config.gameConfig.value.levelUp);
            this.gameStateContext.ReplaceLevel(level);
            this.gameStateContext.ReplaceExperience(experience);
            // Called only after the level and experience have both been replaced.
            this.gameStateContext.SavePlayerProgress();
            AchievementSystem.checkAchievement.Invoke(AchievementID.Kinghood);
        }
    }

    private void LevelUp(int playerId, int level)
    {
        var entity = this.gameContext.GetEntityWithPlayerId(playerId);

        var stats = entity.stats;
        var unitData = entity.unit.data;

        int lvl =level;
       
        // Stats are recomputed from the unit data's base values for the absolute level rather than
        // added to current values. Several levels gained at once therefore give the same stats as
        // single steps.
        int newHealth = Formula.GetStatValue(unitData.health, configData.playerHealthGrowthMultiplier, lvl);
        int newAttack = Formula.GetStatValue(unitData.attack, configData.playerAttackGrowthMultiplier, lvl);
        int newMagic = Formula.GetStatValue(unitData.magic, configData.playerMagicGrowthMultiplier, lvl);

        entity.stats.health.baseValue = newHealth;
        entity.stats.attack.baseValue = newAttack;
        entity.stats.magic.baseValue = newMagic;

        // Killed players still receive the new base stats but no refill, rumble, effect or flash.
        if (!entity.isKilled)
        {
            SingletonMonoBehaviour<VibrationController>.Instance.MediumRumble(playerId);
            // GetMaxHealth is read after the new base health is assigned, so the refill uses the
            // raised maximum.
            entity.ReplaceHealth(entity.GetMaxHealth());
            entity.ReplaceMana(stats.mana.Value);
            this.gameContext.CreateVFX(Contexts.sharedInstance.config.gameConfig.value.levelUpVFXData, entity.position.value);
            entity.unitViewController.value.model.tinter.Flash(Contexts.sharedInstance.config.gameConfig.value.colors.levelUpFlash.color, 0.15f);
        }
    }
}
