/*
 * Runs a treasure chest in the world. SpawnChest places a pooled chest view, unless the saved game
 * already lists this trigger's ID as collected, and listens for the player entering or leaving the
 * area to create or remove the trigger entity and show key hints. OpenChest takes effect only
 * once: it rolls an equipment reward from weighted loot for every type but Wood and hands four
 * callbacks to the chest view. Those callbacks spawn exp and gold orbs, show the item screen,
 * close the chest and return the view to the pool. When an item is awarded, input is locked, the
 * game half-paused and the camera turned to the chest until CloseChest restores them.
 */
using System;
using CatQuest.Data;
using DG.Tweening;
using UnityEngine;
using CatQuest;
using Environment = CQ2.Environment;

public class ChestTrigger : GameTrigger
{
    public enum ChestType
    {
        Wood,
        Normal,
        Purple,
        Gold,
        Monster
    }

    /// <summary>
    /// Drives both the skin and the reward rule: Wood chests never roll an item, and Gold chests
    /// show the golden-key hint while that key is missing.
    /// </summary>
    [SerializeField] private ChestType chestType;

	/// <summary>
	/// Checked against the saved game's collected-chest list in SpawnChest; an ID found there keeps
	/// the chest from spawning.
	/// </summary>
	public TriggerID triggerID;

    /// <summary>
    /// Totals spread over the orbs, not amounts per orb; each is scaled for New Game Plus before
    /// splitting in OnChestOpened, and a zero amount or zero orb count spawns nothing.
    /// </summary>
    [SerializeField] private int expAmount;
    [SerializeField] private int goldAmount;
    [SerializeField] private int numberOfExpOrbs = 10;
    [SerializeField] private int numberOfGoldOrbs = 10;

    /// <summary>
    /// When set, the reward is drawn from lootTable's list; otherwise from the inline items array.
    /// </summary>
    [SerializeField] private bool useLootTable;
    [SerializeField] private LootTableItem[] items;
    [SerializeField] private LootTable lootTable;

    /// <summary>
    /// Shows the monster-chest hint while the player lacks requiredKey; this is separate from
    /// chestType being Monster.
    /// </summary>
    public bool isMonsterChest;
    /// <summary>
    /// Base level of the rewarded item, raised by the New Game Plus formula in OpenChest.
    /// </summary>
    [SerializeField] private int itemLevel = 1;

    /// <summary>
    /// Per-type skins used when the current environment has no specific skin of its own (see
    /// GetChestSkin).
    /// </summary>
    [SerializeField] private ChestSkinData chestboxChestSkin;
    [SerializeField] private ChestSkinData normalChestSkin;
    [SerializeField] private ChestSkinData purpleChestSkin;
    [SerializeField] private ChestSkinData goldChestSkin;
    [SerializeField] private ChestSkinData monsterChestSkin;

    ChestViewController chest;
    /// <summary>
    /// Set by the first OpenChest and never cleared here, so one instance opens at most once.
    /// </summary>
    bool opened;
    /// <summary>
    /// Null for Wood chests or an empty roll; picks the plain or epic animation and whether the
    /// item screen appears.
    /// </summary>
    EquipmentItemData rewardItem;

    /// <summary>
    /// Records whether OpenChest locked input, paused and moved the camera, so CloseChest undoes
    /// exactly that.
    /// </summary>
    bool cameraLookedAtChest;

    Action<GameEntity> _triggerEnterDelegate;
    Action<GameEntity> _triggerExitDelegate;

    /// <summary>
    /// Creates the delegate once and reuses it, so AddListener and RemoveListener receive the same
    /// instance and no new delegate is allocated per call.
    /// </summary>
    Action<GameEntity> TriggerEnterDelegate
    {
        get
        {
            if(_triggerEnterDelegate == null) {
                _triggerEnterDelegate = ChestTrigger_OnTriggerEnter;
            }
            return _triggerEnterDelegate;
        }
    }

    /// <summary>
    /// Same caching as TriggerEnterDelegate, for the exit handler.
    /// </summary>
    Action<GameEntity> TriggerExitDelegate
    {
        get
        {
            if(_triggerExitDelegate == null) {
                _triggerExitDelegate = ChestTrigger_OnTriggerExit;
            }
            return _triggerExitDelegate;
        }
    }

    public override void OnAwake()
    {
        collider.gameObject.layer = Constants.Layer.Trigger;
    }

    public void SpawnChest()
    {
        // A chest already saved as collected stays disabled; the enter and exit handlers then
        // return early on !enabled.
        if(Contexts.sharedInstance.gameState.savedGame.value.chestsCollected.Contains(triggerID)) {
            enabled = false;
            return;
        }

        chest = Contexts.sharedInstance.framework.gameObjectPoolService.value.GetInstance<ChestViewController>(Contexts.sharedInstance.config.gameConfig.value.prefabs.caveChest);
        chest.position = transform.position;
        chest.SetChestSkin(GetChestSkin());
        // Activates this trigger's object, which DespawnChest deactivates again.
        gameObject.SetActive(true);

        // Only player entities count for the enter and exit events.
        filterType = TriggerFilterEnum.Player;

        OnTriggerEnter.AddListener(TriggerEnterDelegate);
        OnTriggerExit.AddListener(TriggerExitDelegate);
    }

    public void DespawnChest()
    {
        if(chest != null) {
            chest.Destroy();
            chest = null;
        }

        gameObject.SetActive(false);
    }

    public void OpenChest()
    {
        var gameState = Contexts.sharedInstance.gameState;

        if(opened) {
            return;
        }
        opened = true;

        if(chestType != ChestType.Wood) {
            rewardItem = SelectItemReward();
        }
        else {
            rewardItem = null;
        }

        var hasReward = rewardItem != null;
        if(hasReward) {
            // Local copy so the New Game Plus scaling never changes the serialized base level.
            var itemLevel = this.itemLevel;
            if(gameState.isNewGamePlus) {
                itemLevel = Formula.NewGamePlusChestReward(itemLevel, gameState.newGamePlusLevel.value);
            }
            // The item is granted here, before any animation plays.
            gameState.CreateAddEquipmentCommand(rewardItem, itemLevel);
        }

        cameraLookedAtChest = false;

        if(hasReward) {
            // Pushes a None input state to block control during the reveal; CloseChest pops it
            // once the camera returns.
            Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Push, InputState.None);
            gameState.CreatePauseCommand(PauseFlags.Half);
            ScriptingUtils.CameraLookAt(transform.position, 1f, Ease.OutQuad, () => { });
            // Callbacks handed to the view: OnChestOpened spawns orbs, OnChestOpenAnimEnd closes
            // item-less chests, OnShowItemReward opens the item screen, OnChestCloseAnimEnd
            // despawns.
            chest.PlayChestOpenEpicAnimation(OnChestOpened, OnChestOpenAnimEnd, OnShowItemReward, OnChestCloseAnimEnd);
            cameraLookedAtChest = true;
        }
        else {
            chest.PlayChestOpenAnimation(OnChestOpened, OnChestOpenAnimEnd, OnShowItemReward, OnChestCloseAnimEnd);
        }

        // Once opened, entering or leaving no longer creates the trigger entity or shows key
        // hints.
        OnTriggerEnter.RemoveListener(TriggerEnterDelegate);
        OnTriggerExit.RemoveListener(TriggerExitDelegate);
    }

    public void CloseChest()
    {
        chest.PlayChestCloseAnimation();
        if(cameraLookedAtChest) {
            // Pops the UI state pushed by OnShowItemReward and the None state pushed by OpenChest,
            // then unpauses, only after the camera has come back.
            ScriptingUtils.CameraUnlook(0.6f, Ease.OutQuad, () => {
                Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Pop, InputState.UI);
                Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Pop, InputState.None);
                Contexts.sharedInstance.gameState.CreateUnpauseCommand();

                CheckDungeonComplete();
            });
        }
        else {
            // Without a camera move, the dungeon check runs immediately.
            CheckDungeonComplete();
        }
    }

    public void UnlockChest()
    {
        chest.PlayChestUnlockAnimation();
    }

    void OnChestOpened()
    {
        var gameState = Contexts.sharedInstance.gameState;
        VibrationController.Instance.MediumRumble(0);
        VibrationController.Instance.MediumRumble(1);

        // Spawn loots on open
        if(expAmount > 0 && numberOfExpOrbs > 0) {
            // Local copies keep the serialized amounts unchanged by New Game Plus scaling.
            var expAmount = this.expAmount;
            if(gameState.isNewGamePlus) {
                expAmount = Formula.NewGamePlusChestExpDropAmount(expAmount, gameState.newGamePlusLevel.value);
            }
            SpawnCollectible(Collectible.CollectibleType.EXP, expAmount, numberOfExpOrbs);
        }

        if(goldAmount > 0 && numberOfGoldOrbs > 0) {
            var goldAmount = this.goldAmount;
            if(gameState.isNewGamePlus) {
                goldAmount = Formula.NewGamePlusChestGoldDropAmount(goldAmount, gameState.newGamePlusLevel.value);
            }
            SpawnCollectible(Collectible.CollectibleType.GOLD, goldAmount, numberOfGoldOrbs);
        }
    }

    void OnChestOpenAnimEnd()
    {
        // With no item to show, the chest closes as soon as its open animation ends.
        if(rewardItem == null) {
            CloseChest();
        }
    }

    void OnChestCloseAnimEnd()
    {
        DespawnChest();
    }

    void OnShowItemReward()
    {
        if(rewardItem != null) {
            // UI input state is pushed here and popped in CloseChest, which ShowItem receives as
            // its callback.
            Contexts.sharedInstance.input.CreateInputStateCommand(InputStateCommand.Push, InputState.UI);
            Contexts.sharedInstance.gUI.gUIBase.value.ShowItem(rewardItem, CloseChest);
        }
    }

    void ChestTrigger_OnTriggerEnter(GameEntity obj)
    {
        if(!enabled) {
            return;
        }

        var gameState = Contexts.sharedInstance.gameState;
        // In two-player mode only Player 1 entering counts; any other entity is ignored.
        if(gameState.gameMode.value == GameMode.TwoPlayer && !(obj.isPlayerControlled && obj.playerId.value == (int)PlayerID.Player1)) {
            return;
        }

        // Keeps at most one trigger entity for this chest while a player is inside; the exit
        // handler removes it.
        if(Contexts.sharedInstance.game.GetEntityWithTrigger(this) == null) {
            Contexts.sharedInstance.game.CreateTrigger(this);
        }

        // These only show hints; nothing else is blocked in this handler.
        if(isMonsterChest && !gameState.PlayerHasKey(requiredKey)) {
            Contexts.sharedInstance.gUI.gUIBase.value.ShowMonsterChestInstruction();
        }

        if(chestType == ChestType.Gold && !gameState.PlayerHasKey(Contexts.sharedInstance.config.gameConfig.value.keys.goldenKey)) {
            Contexts.sharedInstance.gUI.gUIBase.value.ShowGoldChestInstruction();
        }
    }

    void ChestTrigger_OnTriggerExit(GameEntity obj)
    {
        if(!enabled) {
            return;
        }

        // In two-player mode the area counts as empty once Player 1 has left, even if Player 2
        // remains; otherwise it is empty when no triggering entity is left.
        bool hasNoPlayer = false;
        if(Contexts.sharedInstance.gameState.gameMode.value == GameMode.TwoPlayer) {
            hasNoPlayer = !triggeringEntities.Contains(Contexts.sharedInstance.game.GetEntityWithPlayerId((int)PlayerID.Player1));
        }
        else {
            hasNoPlayer = triggeringEntities.Count == 0;
        }

        if(hasNoPlayer && Contexts.sharedInstance.game.GetEntityWithTrigger(this) != null) {
            Contexts.sharedInstance.game.RemoveTrigger(this);
            HideChestInstruction();
        }
    }

    EquipmentItemData SelectItemReward()
    {
        // Weighted pick: sum all weights, draw an integer in [0, total), and return the first item
        // whose running sum exceeds the draw. With weights 3 and 1, draws 0 to 2 give the first
        // item and 3 gives the second.
        var loot = useLootTable ? lootTable.list : items;

        int totalWeight = 0;
        foreach(var lootItem in loot) {
            totalWeight += lootItem.weight;
        }

        int randomNumber = UnityEngine.Random.Range(0, totalWeight);
        totalWeight = 0;
        foreach(var lootItem in loot) {
            totalWeight += lootItem.weight;
            if(randomNumber < totalWeight) {
                return lootItem.item;
            }
        }

        // Reached when the list is empty or its weights sum to zero, leaving the chest without an
        // item.
        return null;
    }

    void SpawnCollectible(Collectible.CollectibleType type, int amount, int numberOfOrbs)
    {
        // Integer division drops the remainder: 25 exp over 10 orbs gives ten orbs of 2, 20 in
        // total. Callers only pass an orb count above zero.
        int orbAmount = Mathf.FloorToInt(amount / numberOfOrbs);
        for(int i = 0; i < numberOfOrbs; i++) {
            Contexts.sharedInstance.game.CreateCollectibleDrop(type, transform.position, orbAmount, true);
        }
    }

    ChestSkinData GetChestSkin()
    {
        var env = Contexts.sharedInstance.gameState.environment.value;
        var skins = Contexts.sharedInstance.config.gameConfig.value.skins;

        // Grassland and Desert supply their own Wood, Normal and Gold skins; any other
        // environment, and Purple or Monster chests anywhere, fall through to the serialized skins
        // below.
        switch(env) {
            case Environment.Grassland:
                switch(chestType) {
                    case ChestType.Wood: return skins.grasslandChestboxSkin;
                    case ChestType.Normal: return skins.grasslandNormalChestSkin;
                    case ChestType.Gold: return skins.grasslandGoldChestSkin;
                }
                break;
            case Environment.Desert:
                switch(chestType) {
                    case ChestType.Wood: return skins.desertChestboxSkin;
                    case ChestType.Normal: return skins.desertNormalChestSkin;
                    case ChestType.Gold: return skins.desertGoldChestSkin;
                }
                break;
        }

        switch(chestType) {
            case ChestType.Wood: return chestboxChestSkin;
            case ChestType.Normal: return normalChestSkin;
            case ChestType.Purple: return purpleChestSkin;
            case ChestType.Gold: return goldChestSkin;
            case ChestType.Monster: return monsterChestSkin;
        }

        // Only reached for a chestType value outside the enum's five members.
        Debug.LogWarning($"ChestTrigger::GetSkin should never reach here!");

        return normalChestSkin;
    }

    void CheckDungeonComplete()
    {
        // Finds the scene's SceneController each time the chest closes.
        FindObjectOfType<SceneController>().CheckDungeonComplete();
    }

    bool IsItemChest()
    {
        return chestType != ChestType.Wood;
    }

    void HideChestInstruction()
    {
        if(isMonsterChest) {
            Contexts.sharedInstance.gUI.gUIBase.value.HideMonsterChestInstruction();
        }

        if(chestType == ChestType.Gold) {
            Contexts.sharedInstance.gUI.gUIBase.value.HideGoldChestInstruction();
        }
    }

    /// <summary>
    /// Hides any key hint that is still showing once this trigger is obtained.
    /// </summary>
    public override void OnObtained(GameStateEntity entity)
    {
        HideChestInstruction();
    }
}
