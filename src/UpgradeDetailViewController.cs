/*
 * Shows the selected spell or equipment in the upgrade panel: its name, level, stats with the gain
 * from one more level, and the cost. It also runs the upgrade flow. The parent panel must be
 * supplied through Initialize before input arrives. The caller sets the selection and isActive,
 * then calls UpdateView to redraw. On Submit, a max-level item raises OnUpgradeFail; otherwise the
 * parent shows either a confirmation dialog or a not-enough-gold message. isMessageShowing then
 * swallows input until EndOfMessage. A confirmed upgrade deducts gold, queues a command on the
 * game state and shows the result, whose completion again reaches EndOfMessage.
 */
using CatQuest.Data;
using Entitas;
using Gardaro.Localization;
using Sigtrap.Relays;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Formula = CatQuest.Formula;

public class UpgradeDetailViewController : MonoBehaviour {
    /// <summary>
    /// While false, UpdateView returns at once and whatever was last drawn stays on screen.
    /// </summary>
    public bool isActive;
    public bool isMessageShowing { get; private set; }

    /// <summary>
    /// Raised on a left click; it performs no upgrade itself, that is left to its listeners.
    /// </summary>
    public Relay OnUpgradeButtonClick = new Relay();
    public Relay OnUpgradeFail = new Relay();

    public int playerID;

    [SerializeField] private UpgradeStatViewController damageStatGroup;
    [SerializeField] private UpgradeStatViewController defenseStatGroup;
    [SerializeField] private UpgradeStatViewController healthStatGroup;
    [SerializeField] private UpgradeStatViewController magicStatGroup;
    [SerializeField] private UpgradeStatViewController spellStatGroup;

    [SerializeField] private GameObject passiveGroup;
    [SerializeField] private TMPro.TextMeshProUGUI passiveText;

    [SerializeField] private TMPro.TextMeshProUGUI goldText;
    [SerializeField] private Image goldIcon;
    [SerializeField] private TMPro.TextMeshProUGUI itemLevelText;
    [SerializeField] private TMPro.TextMeshProUGUI title;

    [SerializeField] private Button upgradeButton;

    [SerializeField] private AnimatedButton animatedUpgradeButton;
    [SerializeField] private ButtonHint buttonHint;
    
    /// <summary>
    /// One array reused for every message, so each message overwrites the previous entry.
    /// </summary>
    string[] messageBuffer = new string[1];

    /// <summary>
    /// When both a spell and an equipment are set, the spell wins in UpdateView and HandleInput.
    /// </summary>
    private Equipment selectedEquipment;
    private SpellAttained selectedSpell;

    private UpgradePanelViewControllerV2 viewController;

    public void Initialize(UpgradePanelViewControllerV2 viewController) {
        this.viewController = viewController;
    }

    public void Activate() {
        animatedUpgradeButton.enableButtonUpdate = true;
    }

    public void Deactivate() {
        animatedUpgradeButton.enableButtonUpdate = false;
    }

    public void SetSelectedItem(Equipment equipment) {
        selectedEquipment = equipment;
    }

    public void SetSelectedSpell(SpellAttained spell) {
        selectedSpell = spell;
    }

    /// <summary>
    /// Chooses spell over equipment and hides the whole panel when nothing is selected. The button
    /// hint is refreshed in every case.
    /// </summary>
    public void UpdateView() {
        if (!isActive)
            return;

        if (selectedSpell != null) {
            gameObject.SetActive(true);
            UpdateSelectedSpell();
        }
        else if (selectedEquipment != null) {
            gameObject.SetActive(true);
            UpdateSelectedItem();
        }
        else {
            gameObject.SetActive(false);
        }
        
        buttonHint.UpdateView();
    }
    
    /// <summary>
    /// Returns true when the action was consumed. While a dialog is open every action is swallowed.
    /// Submit plays the button sound even with nothing selected, and then returns false.
    /// </summary>
    public bool HandleInput(UIInputActions action) {
        if (isMessageShowing) {
            return true;
        }
        if (action == UIInputActions.Submit) {
            Contexts.sharedInstance.audio.CreateSFX(InventoryConfig.Instance.buttonSFX);
            if (selectedSpell != null) {
                UpgradeSpell();
                return true;
            }
            else if (selectedEquipment != null) {
                UpgradeEquipment();
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Adding here and removing in OnDisable keeps exactly one listener across enable cycles.
    /// </summary>
    private void OnEnable() {
        upgradeButton.OnPointerClickAsRelay().AddListener(UpgradeButton_OnClick);
    }

    private void OnDisable() {
        upgradeButton.OnPointerClickAsRelay().RemoveListener(UpgradeButton_OnClick);
    }

    private void UpgradeButton_OnClick(PointerEventData pointerEventData) {
        // Right and middle clicks are ignored.
        if (pointerEventData.button == PointerEventData.InputButton.Left) {
            OnUpgradeButtonClick.Dispatch();
        }
    }

    /// <summary>
    /// Equipment caps at level 999. Below that it previews one level; at the cap the gain is zero
    /// and the cost reads MAX. The spell stat group is hidden because the same panel also serves
    /// spells.
    /// </summary>
    private void UpdateSelectedItem() {
        title.SetTranslatedText(LocalizationHelper.GetEquipmentName(selectedEquipment.itemData));
        int level = selectedEquipment.level;
        itemLevelText.text = level.ToString();
        SetEquipmentPassiveString(selectedEquipment);
        if (level < 999) {
            SetEquipmentStats(selectedEquipment, 1);
            goldText.text = Formula.GetEquipmentUpgradeCost(selectedEquipment.level, selectedEquipment.itemData.baseUpgradeCost, 1).ToString();
            goldIcon.gameObject.SetActive(true);
        }
        else { //Upgrade is max level
            SetEquipmentMaxStats(selectedEquipment);
            goldText.text = I2.Loc.ScriptLocalization.Script.MAX;
            goldIcon.gameObject.SetActive(false);
        }

        spellStatGroup.gameObject.SetActive(false);
    }

    /// <summary>
    /// Spells cap at level 10. The four equipment stat groups are hidden and only the spell group
    /// is shown.
    /// </summary>
    private void UpdateSelectedSpell() {
        title.SetTranslatedText(LocalizationHelper.GetSpellName(selectedSpell.data));
        int level = selectedSpell.level;
        itemLevelText.text = level.ToString();

        passiveGroup.SetActive(true);
        passiveText.SetTranslatedText(LocalizationHelper.GetSpellDescription(selectedSpell.data));
        passiveText.color = UIUtils.GetColorForSpellDescription(selectedSpell.data);

        // Disable non-relevant group
        damageStatGroup.gameObject.SetActive(false);
        defenseStatGroup.gameObject.SetActive(false);
        healthStatGroup.gameObject.SetActive(false);
        magicStatGroup.gameObject.SetActive(false);
        spellStatGroup.gameObject.SetActive(true);

        InstantEffect effect = selectedSpell.data.GetPrimaryEffect();
        // With no primary effect the method stops here, leaving the gold text and spell stats as
        // they were last set.
        if (effect == null)
            return;

        var currentValue = Utils.GetCurrentSpellStatValue(effect, level);

        // Gain is the stat at the next level minus the current one; current 20 and next 25 give 5.
        // At level 10 it is 0.
        int nextUpgradeGain;
        if (level >= 10) {
            goldText.Translate("Script/MAX");
            goldIcon.gameObject.SetActive(false);
            nextUpgradeGain = 0;
        }
        else {
            var nextUpgradeValue = Utils.GetCurrentSpellStatValue(effect, level + 1);
            nextUpgradeGain = nextUpgradeValue - currentValue;

            goldText.text = Formula.GetSpellUpgradeCost(level, selectedSpell.data.baseUpgradeCost, 1).ToString();
            goldIcon.gameObject.SetActive(true);
        }

        // These three spells show their stat without a percent sign; every other spell uses one.
        bool usePercentSymbol =
            !selectedSpell.data.spellName.Equals("Healpaw") &&
            !selectedSpell.data.spellName.Equals("Manapaw") &&
            !selectedSpell.data.spellName.Equals("Gravi-ruff");

        spellStatGroup.SetStats(currentValue, nextUpgradeGain, usePercentSymbol);

        spellStatGroup.SetOriginalValueColor(passiveText.color);

        // The spell's own stat icon is preferred. For a non-friendly spell the fallback is its
        // element icon.
        Sprite icon = selectedSpell.data.statIcon ?? UIUtils.GetIconForSpellDescription(selectedSpell.data);
        spellStatGroup.originalIcon.sprite = icon;
        spellStatGroup.originalIcon.SetNativeSize();
    }

    private void SetEquipmentPassiveString(Equipment equipment) {
        var passiveDescription = LocalizationHelper.GetEquipmentPassiveDescription(equipment.itemData);
        // A null description means the item has no passive, so the whole passive group is hidden.
        if (passiveDescription == null) {
            passiveGroup.gameObject.SetActive(false);
        }
        else {
            passiveGroup.gameObject.SetActive(true);
            passiveText.SetTranslatedText(passiveDescription);
            passiveText.color = InventoryConfig.Instance.textConfig.itemPassiveDescriptionColor;
        }
    }

    /// <summary>
    /// Each stat whose current value is 0 is hidden. The others show the current value and the
    /// gain: the formula value at level + levelsToUpgrade, from the item's base stat and the config
    /// growth multiplier, minus the current value. Current attack 50 with a formula result of 55
    /// shows a gain of 5.
    /// </summary>
    private void SetEquipmentStats(Equipment equipment, int levelsToUpgrade) {
        int level = equipment.level;
        GameConfigData gameConfigData = Contexts.sharedInstance.config.gameConfig.value;
        float attack = gameConfigData.equipmentAttackGrowthMultiplier;
        float defense = gameConfigData.equipmentDefenseGrowthMultiplier;
        float health = gameConfigData.equipmentHealthGrowthMultiplier;
        float magic = gameConfigData.equipmentMagicGrowthMultiplier;
        int value = equipment.attack;
        if (value == 0) {
            damageStatGroup.gameObject.SetActive(false);
        }
        else {
            damageStatGroup.gameObject.SetActive(true);
            damageStatGroup.SetStats(value, Formula.GetEquipmentStatValue(equipment.itemData.attack, attack, level + levelsToUpgrade) - (value));
        }

        value = equipment.defence;
        if (value == 0) {
            defenseStatGroup.gameObject.SetActive(false);
        }
        else {
            defenseStatGroup.gameObject.SetActive(true);
            defenseStatGroup.SetStats(value, Formula.GetEquipmentStatValue(equipment.itemData.defence, defense, level + levelsToUpgrade) - (value));
        }

        value = equipment.health;
        if (value == 0) {
            healthStatGroup.gameObject.SetActive(false);
        }
        else {
            healthStatGroup.gameObject.SetActive(true);
            healthStatGroup.SetStats(value, Formula.GetEquipmentStatValue(equipment.itemData.health, health, level + levelsToUpgrade) - (value));
        }

        value = equipment.magic;
        if (value == 0) {
            magicStatGroup.gameObject.SetActive(false);
        }
        else {
            magicStatGroup.gameObject.SetActive(true);
            magicStatGroup.SetStats(value, Formula.GetEquipmentStatValue(equipment.itemData.magic, magic, level + levelsToUpgrade) - (value));
        }
    }

    /// <summary>
    /// At max level each non-zero stat is shown with a gain of 0.
    /// </summary>
    private void SetEquipmentMaxStats(Equipment equipment) {
        int value = equipment.attack;
        if (value == 0) {
            damageStatGroup.gameObject.SetActive(false);
        }
        else {
            damageStatGroup.gameObject.SetActive(true);
            damageStatGroup.SetStats(value, 0);
        }

        value = equipment.defence;
        if (value == 0) {
            defenseStatGroup.gameObject.SetActive(false);
        }
        else {
            defenseStatGroup.gameObject.SetActive(true);
            defenseStatGroup.SetStats(value, 0);
        }

        value = equipment.health;
        if (value == 0) {
            healthStatGroup.gameObject.SetActive(false);
        }
        else {
            healthStatGroup.gameObject.SetActive(true);
            healthStatGroup.SetStats(value, 0);
        }

        value = equipment.magic;
        if (value == 0) {
            magicStatGroup.gameObject.SetActive(false);
        }
        else {
            magicStatGroup.gameObject.SetActive(true);
            magicStatGroup.SetStats(value, 0);
        }
    }

    /// <summary>
    /// Affordability is checked for one level only. isMessageShowing is set after either dialog
    /// opens, so input stays blocked until EndOfMessage. At max level no dialog opens and the flag
    /// is left unchanged.
    /// </summary>
    private void UpgradeEquipment() {
        if (selectedEquipment.level >= 999) {
            OnUpgradeFail.Dispatch();
            return;
        }
        if (CanAffordEquipmentUpgrade(selectedEquipment.itemData, levelsToUpgrade: 1)) {
            viewController.ShowEquipmentUpgradeConfirmation(selectedEquipment.itemData, UpgradeEquipmentConfirmationCallback, playerID);
        }
        else {
            var message = LocalizationHelper.Translate("Script/NOT_ENOUGH_GOLD");
            messageBuffer[0] = message;
            viewController.ShowMessagePanel(messageBuffer, EndOfMessage);
        }

        isMessageShowing = true;
    }

    private void UpgradeSpell() {
        if (selectedSpell.level == 10) {
            OnUpgradeFail.Dispatch();
            return;
        }

        if (CanAffordSpellUpgrade(selectedSpell.data, levelsToUpgrade: 1)) {
            viewController.ShowSpellUpgradeConfirmation(selectedSpell.data, UpgradeSpellConfirmationCallback, playerID);
        }
        else {
            var message = LocalizationHelper.Translate("Script/NOT_ENOUGH_GOLD");
            messageBuffer[0] = message;
            viewController.ShowMessagePanel(messageBuffer, EndOfMessage);
        }

        isMessageShowing = true;
    }

    /// <summary>
    /// levelsToUpgrade comes from the dialog, so the cost charged is recomputed for that count
    /// rather than the single level checked earlier. Declining goes straight to EndOfMessage.
    /// </summary>
    private void UpgradeEquipmentConfirmationCallback(bool confirmed, int levelsToUpgrade) {
        if (confirmed) {
            var owner = Contexts.sharedInstance.gameState.GetEquipmentOwner(selectedEquipment);
            if (owner == Owner.None) {
                // Unowned items rumble this panel's player; otherwise the owner itself picks
                // the controller.
                SingletonMonoBehaviour<VibrationController>.Instance.LightRumble(playerID);
            }
            else {
                SingletonMonoBehaviour<VibrationController>.Instance.LightRumble(owner);
            }

            // Gold is set to the current value minus the cost, priced from the level
            // selectedEquipment holds at this point. The upgrade itself is issued as a command on
            // the game state.
            var currentGold = Contexts.sharedInstance.gameState.gold.value;
            var gold = Formula.GetEquipmentUpgradeCost(selectedEquipment.level, selectedEquipment.itemData.baseUpgradeCost, levelsToUpgrade);
            Contexts.sharedInstance.gameState.ReplaceGold(currentGold - gold);
            Contexts.sharedInstance.gameState.CreateUpgradeEquipmentCommand(selectedEquipment.itemData, levelsToUpgrade);
            // EndOfMessage runs once the result display is done, which clears the input block and
            // redraws.
            viewController.ShowItem(selectedEquipment.itemData, EndOfMessage);
            Contexts.sharedInstance.audio.CreateSFX(Contexts.sharedInstance.config.gameConfig.value.getItemEpicSFXData);
        }
        else {
            EndOfMessage();
        }
    }

    /// <summary>
    /// Same flow as the equipment callback, but priced with the spell cost formula and applied
    /// through an add-spell command.
    /// </summary>
    private void UpgradeSpellConfirmationCallback(bool confirmed, int levelsToUpgrade) {
        if (confirmed) {
            var owner = Contexts.sharedInstance.gameState.GetSpellOwner(selectedSpell);
            if (owner == Owner.None) {
                SingletonMonoBehaviour<VibrationController>.Instance.LightRumble(playerID);
            }
            else {
                SingletonMonoBehaviour<VibrationController>.Instance.LightRumble(owner);
            }

            var currentGold = Contexts.sharedInstance.gameState.gold.value;
            var gold = Formula.GetSpellUpgradeCost(selectedSpell.level, selectedSpell.data.baseUpgradeCost, levelsToUpgrade);
            Contexts.sharedInstance.gameState.ReplaceGold(currentGold - gold);
            Contexts.sharedInstance.gameState.CreateAddSpellCommand(selectedSpell.data, levelsToUpgrade);
            viewController.ShowSpell(selectedSpell.data, EndOfMessage);
            Contexts.sharedInstance.audio.CreateSFX(Contexts.sharedInstance.config.gameConfig.value.getItemEpicSFXData);
        }
        else {
            EndOfMessage();
        }
    }

    /// <summary>
    /// Clears the input block, redraws so the new level and cost appear, and shows the cursor
    /// again.
    /// </summary>
    private void EndOfMessage() {
        isMessageShowing = false;
        UpdateView();
        Contexts.sharedInstance.input.ShowCursor();
    }

    /// <summary>
    /// The level is read from the obtained copy held by the game state rather than from
    /// selectedEquipment. Exact gold suffices: a cost of 100 with 100 gold returns true.
    /// </summary>
    private bool CanAffordEquipmentUpgrade(EquipmentItemData itemData, int levelsToUpgrade) {
        var equipment = Contexts.sharedInstance.gameState.GetObtainedEquipment(itemData);
        var gold = Contexts.sharedInstance.gameState.gold.value;
        return Formula.GetEquipmentUpgradeCost(equipment.level, itemData.baseUpgradeCost, levelsToUpgrade) <= gold;
    }

    /// <summary>
    /// Mirrors the equipment check, using the spell cost formula and the obtained spell's level.
    /// </summary>
    private bool CanAffordSpellUpgrade(SpellData spellData, int levelsToUpgrade) {
        var spell = Contexts.sharedInstance.gameState.GetObtainedSpell(spellData);
        var gold = Contexts.sharedInstance.gameState.gold.value;
        return Formula.GetSpellUpgradeCost(spell.level, spellData.baseUpgradeCost, levelsToUpgrade) <= gold;
    }
}
