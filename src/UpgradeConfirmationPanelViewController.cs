/*
 * Runs a dialog for choosing how many levels to add to a piece of equipment or a spell, showing
 * the gold cost and confirming or cancelling. SetData picks the equipment or spell path, records
 * its current level and the level cap, and resets the selection to +1. Show(onSubmit, onCancel)
 * configures the toggle menu and the callbacks, then opens the panel. Less and More step the
 * selection, with More allowing only counts the player can afford. UpdateView redraws the label
 * and the cost.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;
using I2.Loc;
using Gardaro.Localization;
using CatQuest.Data;
using CatQuest;

public class UpgradeConfirmationPanelViewController : BasePanelViewController
{
    [SerializeField] ToggleMenuItem toggleMenuItem;
    [SerializeField] Button yesButton;
    [SerializeField] Button noButton;
    [SerializeField] TextMeshProUGUI costText;

    /// <summary>
    /// Set by SetData, where the default -1 lets ProcessInput accept every player's input.
    /// </summary>
    int listeningPlayerID;
    ButtonHint[] buttonHints;

    /// <summary>
    /// level counts the levels to add, not the resulting level; it ranges from 1 to maxLevel minus
    /// currentLevel.
    /// </summary>
    int level = 1;
    int maxLevel;
    int currentLevel;
    string[] menuItemValues = {"", "+1", ""};

    Action<int> onSubmit;
    Action onCancel;

    /// <summary>
    /// SetData sets exactly one of itemData and spellData and nulls the other. CanAffordUpgrade,
    /// UpdateView and the cost lookups branch on which one is set.
    /// </summary>
    EquipmentItemData itemData;
    SpellData spellData;
    AnimatedButton animatedYesButton;
    AnimatedButton animatedNoButton;

    void Awake()
    {
        this.buttonHints = GetComponentsInChildren<ButtonHint>(true);
        this.animatedYesButton = this.yesButton.GetComponent<AnimatedButton>();
        this.animatedNoButton = this.noButton.GetComponent<AnimatedButton>();
    }

    /// <summary>
    /// Must run before the first Show. It hides the canvas and registers the click handlers that
    /// Teardown removes.
    /// </summary>
    public void Initialize()
    {
        this.baseCanvas.enabled = false;

        this.baseCanvasGroup.alpha = 0;
        this.baseCanvasGroup.interactable = false;

        this.yesButton.OnPointerClickAsRelay().AddListener(this.yesButton_OnPointerClick);
        this.noButton.OnPointerClickAsRelay().AddListener(this.noButton_OnPointerClick);
    }

    public void Teardown()
    {
        this.yesButton.OnPointerClickAsRelay().RemoveListener(this.yesButton_OnPointerClick);
        this.noButton.OnPointerClickAsRelay().RemoveListener(this.noButton_OnPointerClick);
    }

    public void SetData(EquipmentItemData itemData, int listeningPlayerID = -1)
    {
        this.itemData = itemData;
        this.spellData = null;
        this.listeningPlayerID = listeningPlayerID;

        // Caches the item's obtained level, which the cap in More and UpdateView subtracts from
        // maxLevel.
        this.currentLevel = Contexts.sharedInstance.gameState.GetObtainedEquipment(itemData).level;

        this.level = 1;
        // Equipment caps at level 999, so from level 5 up to +994 can be chosen, subject to gold.
        this.maxLevel = 999;
    }

    public void SetData(SpellData spellData, int listeningPlayerID = -1)
    {
        this.itemData = null;
        this.spellData = spellData;
        this.listeningPlayerID = listeningPlayerID;

        this.currentLevel = Contexts.sharedInstance.gameState.GetObtainedSpell(spellData).level;

        this.level = 1;
        // Spells cap at level 10; for example, a spell at level 7 allows at most +3.
        this.maxLevel = 10;
    }

    /// <summary>
    /// Call SetData first, because this reads listeningPlayerID and UpdateView needs the item or
    /// spell and its current level.
    /// </summary>
    public void Show(Action<int> onSubmit, Action onCancel)
    {
        this.toggleMenuItem.SetLabel(LocalizationHelper.Translate("Script/LEVEL_PASCALCASE"));
        this.toggleMenuItem.SetSelected(true);
        this.toggleMenuItem.SetSelectionIndex(0);
        this.toggleMenuItem.overrideTextColors = true;
        this.toggleMenuItem.SetOverrideColors(
            SingletonScriptableObject<InventoryConfig>.Instance.royalElementColor,
            SingletonScriptableObject<InventoryConfig>.Instance.royalElementColor);
        this.toggleMenuItem.SetValues(this.menuItemValues);
        this.toggleMenuItem.SetPlayerId(this.listeningPlayerID);

        this.animatedYesButton.SetPlayerId(this.listeningPlayerID);
        this.animatedNoButton.SetPlayerId(this.listeningPlayerID);

        this.onSubmit = onSubmit;
        this.onCancel = onCancel;

        this.UpdateView();

        this.Show();
    }

    void yesButton_OnPointerClick(PointerEventData pointerEventData)
    {
        // Only the left mouse button confirms.
        if (pointerEventData.button != PointerEventData.InputButton.Left) return;

        this.Submit();
    }

    void noButton_OnPointerClick(PointerEventData pointerEventData)
    {
        if (pointerEventData.button != PointerEventData.InputButton.Left) return;

        this.Cancel();
    }

    /// <summary>
    /// Unlike the other confirmation panel, this enables the canvas directly without a fade. The
    /// toggle listener added here is removed in Hide, so it is not duplicated.
    /// </summary>
    public override void Show()
    {
        Contexts.sharedInstance.audio.CreateSFX(Contexts.sharedInstance.config.gameConfig.value.messagePanelAppearSFX);

        this.baseCanvas.enabled = true;
        Contexts.sharedInstance.input.ShowCursor();

        this.buttonHints_UpdateView();

        toggleMenuItem.OnMenuItemToggle.AddListener(
            idx =>
        {
            if (idx == 0)
            {
                Less();
            }
            if (idx == 2)
            {
                More();
            }

            this.UpdateView();
        });
    }

    public override void Hide()
    {
        base.Hide();
        Contexts.sharedInstance.input.HideCursor();
        // Clears the listener added in Show.
        toggleMenuItem.OnMenuItemToggle.RemoveAll(true, true);
    }

    public override void ProcessInput(int playerID, UIInputActions action)
    {
        // In two-player mode, with a specific listening player, input from the other player is
        // ignored.
        if (Contexts.sharedInstance.gameState.IsTwoPlayerMode() &&
            this.listeningPlayerID != -1 && playerID != this.listeningPlayerID)
        {
            return;
        }

        switch (action)
        {
            case UIInputActions.Left:
                this.Less();
                this.UpdateView();
                break;
            case UIInputActions.Right:
                this.More();
                this.UpdateView();
                break;
            case UIInputActions.Submit:
                this.Submit();
                break;
            case UIInputActions.Cancel:
                this.Cancel();
                break;
            default:
                break;
        }
    }

    void Less()
    {
        // The selection never drops below +1; at +1 only the negative sound plays.
        int selectedIndex = Mathf.Max(this.level - 1, 1);
        if (this.level == 1)
        {
            Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.buttonNegativeSFX);
            return;
        }

        this.level = selectedIndex;

        Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.selectionChangedSFX);
    }

    void More()
    {
        // The candidate is one more level, capped at maxLevel minus currentLevel. It is accepted
        // only if the player can afford it; otherwise the negative sound plays and level stays
        // unchanged.
        int selectedIndex = Mathf.Min(this.level + 1, this.maxLevel - this.currentLevel);
        if (this.CanAffordUpgrade(selectedIndex))
        {
            this.level = selectedIndex;

            Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.selectionChangedSFX);

            return;
        }

        Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.buttonNegativeSFX);
    }

    bool CanAffordUpgrade(int levelsToUpgrade)
    {
        // Cost is compared with the current gold; equal cost counts as affordable.
        int gold = Contexts.sharedInstance.gameState.gold.value;

        if (this.itemData != null)
        {
            if (this.GetCost(this.itemData, levelsToUpgrade) > gold)
            {
                // We can't buy it.
                return false;
            }
        } else if (this.spellData != null)
        {
            if (this.GetCost(this.spellData, levelsToUpgrade) > gold)
            {
                // We can't buy it.
                return false;
            }
        } else
        {
            // With neither equipment nor spell set, nothing is affordable.
            return false;
        }

        return true;
    }

    void UpdateView()
    {
        // The label shows MAX when the selection reaches the cap, and "+N" otherwise.
        if (this.level == this.maxLevel - this.currentLevel)
        {
            this.menuItemValues[1] = LocalizationHelper.Translate("Script/MAX");
            this.toggleMenuItem.IgnoreRTL = false;
        }
        else
        {
            this.menuItemValues[1] = $"+{this.level}";
            this.toggleMenuItem.IgnoreRTL = true;
        }

        this.toggleMenuItem.SetSelectionIndex(1);
        this.toggleMenuItem.UpdateView();

        // The cost is recomputed from the current selection for whichever data SetData chose.
        if (this.itemData != null)
        {
            this.costText.text = this.GetCost(this.itemData, this.level).ToString();
        }
        if (this.spellData != null)
        {
            this.costText.text = this.GetCost(this.spellData, this.level).ToString();
        }
    }

    /// <summary>
    /// Get the cost to upgrade this equipment
    /// </summary>
    int GetCost(EquipmentItemData itemData, int levelsToUpgrade)
    {
        // Cost depends on the obtained level, the base upgrade cost and the number of levels to
        // add.
        int currentLevel = Contexts.sharedInstance.gameState.GetObtainedEquipment(itemData).level;
        int result = Formula.GetEquipmentUpgradeCost(currentLevel, itemData.baseUpgradeCost, levelsToUpgrade);

        return result;
    }

    /// <summary>
    /// Get the cost to upgrade this spell
    /// </summary>
    int GetCost(SpellData spellData, int levelsToUpgrade)
    {
        // Spell cost uses the spell's obtained level and the spell cost formula.
        int currentLevel = Contexts.sharedInstance.gameState.GetObtainedSpell(spellData).level;
        int result = Formula.GetSpellUpgradeCost(currentLevel, spellData.baseUpgradeCost, levelsToUpgrade);

        return result;
    }

    void buttonHints_UpdateView()
    {
        foreach (var buttonHint in this.buttonHints)
        {
            buttonHint.UpdateView(this.listeningPlayerID, true);
        }
    }

    void Submit()
    {
        // Passes the number of levels to add, not the target level.
        this.onSubmit(this.level);
    }

    void Cancel()
    {
        this.onCancel();
    }
}
