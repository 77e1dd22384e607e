/*
 * Runs a dialog where a player picks a New Game Plus difficulty level and then confirms or
 * cancels. Initialize hides the canvas and wires the yes/no clicks. Show(onSubmit) resets the
 * level to the minimum, sets up the toggle menu, stores the callback and fades the panel in.
 * Left/Right input or toggle presses step the level through Less and More, and UpdateView redraws
 * the label and stat previews after each step. Submit and Cancel both report through the single
 * onSubmit callback, so SetLevelData and SetMode must run before Show, because Show and UpdateView
 * read their values.
 */
using System;
using System.Collections.Generic;
using CatQuest.Data;
using DG.Tweening;
using I2.Loc;
using Gardaro.Localization;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using CatQuest;

public class NewGamePlusConfirmationPanelViewController : BasePanelViewController
{
    /// <summary>
    /// -1 means no single player is being listened to, and ProcessInput then accepts input from
    /// every player. Nothing in this class assigns another value.
    /// </summary>
    int listeningPlayerID = -1;

    [SerializeField] TMPro.TextMeshProUGUI title;
    [SerializeField] ToggleMenuItem toggleMenuItem;
    [SerializeField] Button yesButton;
    [SerializeField] Button noButton;

    /// <summary>
    /// level moves only within minLevel..maxLevel through Less and More, and Show resets it to
    /// minLevel.
    /// </summary>
    int level = 1;
    int minLevel = 1;
    int maxLevel = 18;
    /// <summary>
    /// Three slots for the toggle menu. Slots 0 and 2 stay empty and pair with the toggle indices
    /// that call Less and More. UpdateView rewrites slot 1 with the current value.
    /// </summary>
    string[] menuItemValues = {"", "+1", ""};

    bool muteButtonSounds;
    ButtonHint[] buttonHints;

    Action<bool, int> onSubmit;
    AnimatedButton animatedYesButton;
    AnimatedButton animatedNoButton;

    /// <summary>
    /// Caches every ButtonHint below this object, including inactive ones, plus the AnimatedButton
    /// components of the yes and no buttons, so Show can give them a player id.
    /// </summary>
    void Awake()
    {
        this.buttonHints = GetComponentsInChildren<ButtonHint>(true);
        this.animatedYesButton = this.yesButton.GetComponent<AnimatedButton>();
        this.animatedNoButton = this.noButton.GetComponent<AnimatedButton>();
    }

    /// <summary>
    /// Must run before the first Show. It leaves the canvas disabled and transparent and registers
    /// the click handlers that Teardown later removes.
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

    public void Show(Action<bool, int> onSubmit)
    {
        // Resets the level, so a value from an earlier opening is not kept. SetLevelData must
        // already have set minLevel.
        this.level = this.minLevel;

        this.toggleMenuItem.SetLabel(LocalizationHelper.Translate("Script/DIFFICULTY"));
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

        // Fills the middle slot and the previews before the panel becomes visible, so the first
        // frame shows the correct values.
        UpdateView();

        Show();
    }

    void yesButton_OnPointerClick(PointerEventData pointerEventData)
    {
        // Only the left mouse button confirms. Other buttons are ignored.
        if (pointerEventData.button != PointerEventData.InputButton.Left) return;

        this.Submit();
    }

    void noButton_OnPointerClick(PointerEventData pointerEventData)
    {
        if (pointerEventData.button != PointerEventData.InputButton.Left) return;

        this.Cancel();
    }

    /// <summary>
    /// Plays the appear sound, shows the cursor, refreshes the button hints, and hooks the toggle
    /// menu so that index 0 lowers the level and index 2 raises it. The listener is added on every
    /// Show and removed in Hide, so listeners do not pile up across openings.
    /// </summary>
    public override void Show()
    {
        Contexts.sharedInstance.audio.CreateSFX(Contexts.sharedInstance.config.gameConfig.value.messagePanelAppearSFX);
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

            UpdateView();
        });

        this.baseCanvas.enabled = true;

        // Alpha is forced to 0 before the fade, so the panel always fades in over 0.25 s from
        // fully transparent.
        this.baseCanvasGroup.alpha = 0f;

        this.baseCanvasGroup.DOFade(1f, 0.25f);

        this.characterRenderer.Enable();
    }

    /// <summary>
    /// The canvas is disabled only when the 0.25 s fade-out completes, so the panel stays drawn
    /// while it fades.
    /// </summary>
    public override void Hide()
    {
        this.baseCanvasGroup.DOFade(0f, 0.25f).OnComplete(
            () => {
                this.baseCanvas.enabled = false;
            }
        );

        Contexts.sharedInstance.input.HideCursor();

        // Removes the listener added in Show, so the next Show starts with only one.
        this.toggleMenuItem.OnMenuItemToggle.RemoveAll(true, true);

        this.characterRenderer.Disable();
    }

    public override void ProcessInput(int playerID, UIInputActions action)
    {
        // In two-player mode, once a specific player is being listened to, input from the other
        // player is dropped.
        if (Contexts.sharedInstance.gameState.IsTwoPlayerMode() &&
            this.listeningPlayerID != -1 && playerID != this.listeningPlayerID)
        {
            return;
        }

        // Left and Right step the level and redraw. Submit and Cancel go straight to the callback.
        // Any other action does nothing.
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

    #region PANEL

    [SerializeField] InventoryCharacterRenderer characterRenderer;
    [SerializeField] CharacterRenderCamera catRenderCamera;
    [SerializeField] CharacterRenderCamera dogRenderCamera;

    [SerializeField] StatIconText monsterLevelText;
    [SerializeField] StatIconText questLevelText;
    [SerializeField] StatIconText rewardLevelText;

    /// <summary>
    /// Set through SetMode. UpdateView reads it to choose whether the quest-level or the reward
    /// preview is shown.
    /// </summary>
    SavedGameSlotSelectViewController.Mode mode;

    void Less()
    {
        int selectedIndex = this.level - 1;
        // Rejects a step below the minimum. For example, with level 1 and minLevel 1, the
        // candidate 0 is below 1, so only the negative sound plays and level stays at 1.
        if (selectedIndex < this.minLevel)
        {
            Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.buttonNegativeSFX);
            return;
        }

        this.level = selectedIndex;

        Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.selectionChangedSFX);
    }

    /// <summary>
    /// Mirror of Less. With level 18 and maxLevel 18, the candidate 19 is rejected and the negative
    /// sound plays.
    /// </summary>
    void More()
    {
        int selectedIndex = this.level + 1;
        if (selectedIndex > this.maxLevel)
        {
            Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.buttonNegativeSFX);
            return;
        }

        this.level = selectedIndex;

        Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.selectionChangedSFX);
    }

    void UpdateView()
    {
        // At the top level the middle slot shows the translated MAX word. Otherwise it shows "+N",
        // for example "+3" at level 3, and the numeric text is flagged IgnoreRTL.
        if (this.level == this.maxLevel)
        {
            this.menuItemValues[1] = LocalizationHelper.Translate("Script/MAX");
            this.toggleMenuItem.IgnoreRTL = false;
        }
        else
        {
            this.menuItemValues[1] = $"+{this.level}";
            this.toggleMenuItem.IgnoreRTL = true;
        }

        // Re-selects the middle slot after each change, so the toggle menu always shows the value
        // rather than one of the empty side slots.
        this.toggleMenuItem.SetSelectionIndex(1);
        this.toggleMenuItem.UpdateView();

        // The monster-level and quest-level previews both show Formula.NewGamePlusLevelAddition
        // for the current level, inserted into the same localized format string.
        int monsterLevel = Formula.NewGamePlusLevelAddition(this.level);
        this.monsterLevelText.SetText(string.Format(I2.Loc.ScriptLocalization.Script.NEWGAMEPLUS_ADDLEVEL_FORMAT, $"+{monsterLevel}"));

        int rewardLevel = Formula.NewGamePlusLevelAddition(this.level);
        this.questLevelText.SetText(string.Format(I2.Loc.ScriptLocalization.Script.NEWGAMEPLUS_ADDLEVEL_FORMAT, $"+{rewardLevel}"));

        // The reward preview uses Formula.MewGamePlusCompletionReward with 0 as its first argument
        // and the chosen level.
        int gpValue = Formula.MewGamePlusCompletionReward(0, this.level);
        this.rewardLevelText.SetText(string.Format(I2.Loc.ScriptLocalization.Script.NEWGAMEPLUS_ADDLEVEL_FORMAT, $"+{gpValue}"));

        // In MewGamePlus mode the reward line replaces the quest-level line. In any other mode the
        // quest-level line is shown and the reward line is hidden.
        var isMewGamePlusMode = this.mode == SavedGameSlotSelectViewController.Mode.MewGamePlus;
        this.questLevelText.gameObject.SetActive(!isMewGamePlusMode);
        this.rewardLevelText.gameObject.SetActive(isMewGamePlusMode);
    }

    /// <summary>
    /// Get the cost to upgrade this equipment
    /// </summary>
    int GetCost(EquipmentItemData itemData, int levelsToUpgrade)
    {
        // Computes the cost from the equipment's currently obtained level, its base upgrade cost
        // and the number of levels to add.
        int currentLevel = Contexts.sharedInstance.gameState.GetObtainedEquipment(itemData).level;
        int result = Formula.GetEquipmentUpgradeCost(currentLevel, itemData.baseUpgradeCost, levelsToUpgrade);

        return result;
    }

    /// <summary>
    /// Get the cost to upgrade this spell
    /// </summary>
    int GetCost(SpellData spellData, int levelsToUpgrade)
    {
        // Same calculation for a spell, using the spell's obtained level and the spell cost
        // formula.
        int currentLevel = Contexts.sharedInstance.gameState.GetObtainedSpell(spellData).level;
        int result = Formula.GetSpellUpgradeCost(currentLevel, spellData.baseUpgradeCost, levelsToUpgrade);

        return result;
    }

    /// <summary>
    /// Passes the listening player id to each cached hint, so the hints match that player's input.
    /// </summary>
    void buttonHints_UpdateView()
    {
        foreach (var buttonHint in this.buttonHints)
        {
            buttonHint.UpdateView(this.listeningPlayerID, true);
        }
    }

    void Submit()
    {
        // Reports confirmation with the chosen level. The callback stored by Show(onSubmit) is
        // required.
        this.onSubmit(true, this.level);
    }

    void Cancel()
    {
        // Cancel uses the same callback with false and -1 as the level.
        this.onSubmit(false, -1);
    }

    public void SetTitle(string title)
    {
        // The right-to-left flag is set from the current language before the text is assigned.
        this.title.isRightToLeftText = LocalizationHelper.IsRightToLeft;
        this.title.text = title;
    }

    public void SetMode(SavedGameSlotSelectViewController.Mode mode)
    {
        this.mode = mode;
    }

    public void SetEquipmentData(List<Equipment> catEquipment, List<Equipment> dogEquipment)
    {
        // Each camera gets its default skin before the equipment list is applied.
        this.catRenderCamera.SetDefaultSkinData(SingletonScriptableObject<InventoryConfig>.Instance.catDefaultSkinData);
        this.dogRenderCamera.SetDefaultSkinData(SingletonScriptableObject<InventoryConfig>.Instance.dogDefaultSkinData);

        this.catRenderCamera.Equip(catEquipment);
        this.dogRenderCamera.Equip(dogEquipment);
    }

    /// <summary>
    /// Sets the bounds that Less and More enforce. Show resets level to min, so call this before
    /// Show. max defaults to Constants.Caps.NewGamePlusLevels.
    /// </summary>
    public void SetLevelData(int min, int max = Constants.Caps.NewGamePlusLevels)
    {
        this.minLevel = min;
        this.maxLevel = max;
    }

    #endregion
}
