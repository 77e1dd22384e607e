/*
 * Keeps the player's on-screen HUD in sync with game state: the face, HP, mana, defence and
 * experience bars, and the level number. Initialize subscribes to level and experience changes on
 * the game-state entities. RegisterPlayerListeners subscribes the bars to a player entity's
 * health, defence and mana, and subscribes the panel itself to ranged-weapon HP reduction and
 * damage events. UnregisterPlayerListeners removes those subscriptions. Level changes recompute
 * the bars' base values, and damage events animate the defence and HP bars in sequence.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using CatQuest;

[RequireComponent(typeof(Canvas))]
public class PlayerWorldPanel : MonoBehaviour, ILevelListener, IRangedWeaponHPReductionListener, IRangedWeaponHPReductionRemovedListener, IDamageTakenListener
{
    public Image face;
    public FillBar manaFill;
    public FillBar hpFill;
    public FillBar expFill;
    public DefBar defFill;

    int level;
    /// <summary>
    /// The setter refreshes the level text, so every assignment updates the display.
    /// </summary>
    public int Level {
        get {
            return this.level;
        }
        set {
            this.level = value;
            UpdateLevelDisplay();
        }
    }

    public TextMeshProUGUI levelDisplay;
    public Canvas canvas;

    /// <summary>
    /// Seeds the level and experience display from current values, so the HUD is correct before any
    /// change event arrives. The Canvas is guaranteed to exist by RequireComponent.
    /// </summary>
    public void Initialize()
    {
        GameStateContext gameState = Contexts.sharedInstance.gameState;

        gameState.levelEntity.AddLevelListener(this);
        gameState.experienceEntity.AddExperienceListener(this.expFill);

        Level = gameState.level.value;
        this.expFill.OnExperience(gameState.experienceEntity, gameState.experience.value);

        this.canvas = this.GetComponent<Canvas>();
    }

    public void RegisterPlayerListeners(GameEntity playerEntity)
    {
        // HP filling animation is turned off here; damage is animated instead through DOFill in
        // OnDamageTaken.
        this.hpFill.animateFilling = false;

        playerEntity.AddHealthListener(this.hpFill);
        playerEntity.AddDefenceListener(this.defFill);
        playerEntity.AddManaListener(this.manaFill);
        playerEntity.AddRangedWeaponHPReductionListener(this);
        playerEntity.AddRangedWeaponHPReductionRemovedListener(this);
        playerEntity.AddDamageTakenListener(this);

        // The HP bar starts shortened to the reduction percentage if a ranged-weapon reduction is
        // already active, and at full length (1) otherwise.
        if (playerEntity.hasRangedWeaponHPReduction)
        {
            this.hpFill.SetNormalizedBarLength(playerEntity.rangedWeaponHPReduction.percentage);
        }
        else
        {
            this.hpFill.SetNormalizedBarLength(1f);
        }
    }

    public void UnregisterPlayerListeners(GameEntity playerEntity)
    {
        // Health, mana and defence listeners are removed only if the entity still holds those
        // listener components.
        if (playerEntity.hasHealthListener)
        {
            playerEntity.RemoveHealthListener(this.hpFill);
        }

        if (playerEntity.hasManaListener)
        {
            playerEntity.RemoveManaListener(this.manaFill);
        }

        if (playerEntity.hasDefenceListener)
        {
            playerEntity.RemoveDefenceListener(this.defFill);
        }

        playerEntity.RemoveDamageTakenListener(this);
        playerEntity.RemoveRangedWeaponHPReductionListener(this);
        playerEntity.RemoveRangedWeaponHPReductionRemovedListener(this);
    }

    public void OnLevel(GameStateEntity entity, int value)
    {
        // Setting Level updates the text, and then the bar maximums are recomputed for the new
        // level.
        Level = value;

        UpdateBarBases();
    }
    void UpdateLevelDisplay()
    {
        this.levelDisplay.text = level.ToString();
    }

    void UpdateBarBases()
    {
        // Base values are read from the entity with player id 0: max health, mana stat, and
        // experience needed for the next level.
        GameEntity player = Contexts.sharedInstance.game.GetEntityWithPlayerId(0);

        this.hpFill.baseValue = Utils.GetMaxHealth(player);
        this.manaFill.baseValue = player.stats.mana.Value;

        this.expFill.baseValue = Formula.GetExpToNextLevel(Contexts.sharedInstance.gameState.level.value);
    }

    public void OnRangedWeaponHPReduction(GameEntity entity, float percentage)
    {
        this.hpFill.SetNormalizedBarLength(percentage);
    }

    public void OnRangedWeaponHPReductionRemoved(GameEntity entity)
    {
        this.hpFill.SetNormalizedBarLength(1f);
    }

    public void OnDamageTaken(GameEntity entity, int defenceHit, int healthHit)
    {
        // Splits a 0.2 s budget by each part's share of the hit. For defenceHit 3 and healthHit 1,
        // total is 4, so defEase is 0.15 and hpEase is 0.05.
        int totalDamageTaken = defenceHit + healthHit;

        float defEase = (float)defenceHit / (float)totalDamageTaken * 0.2f;
        float hpEase = (float)healthHit / (float)totalDamageTaken * 0.2f;

        int maxDefence = Utils.GetMaxDefence(entity);
        // The defence bar updates only when max defence is above 0, which keeps the ratio from
        // dividing by zero.
        if(maxDefence > 0)
        {
            this.defFill.DOFill((float)entity.defence.value / (float)maxDefence, defEase, 0.0f);
        }

        // The HP fill also receives defEase where the defence call receives 0, so its timing
        // follows the defence portion.
        this.hpFill.DOFill((float)entity.health.value / (float)Utils.GetMaxHealth(entity), hpEase, defEase);
    }
}
