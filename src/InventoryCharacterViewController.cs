/*
 * Runs one character's half of the inventory screen. It keeps a local copy of the three equipment
 * parts and four spell slots, and ShowForTabType reloads that copy from game state. Submits, slot
 * clicks and spell inputs edit the copy. Each equip or unequip writes the arrays, plays a sound,
 * refreshes the view and then calls Commit, which sends an equip or unequip command for every part
 * and slot. Initialize must run before any refresh, because playerCharacter selects the game
 * entity whose stats are shown. Enable and Disable switch which panel is active, and a spell equip
 * mode flag sends the next slot click or spell input to placing the selected spell.
 */
using CatQuest.Data;
using DG.Tweening;
using Sigtrap.Relays;
using UnityEngine;
using UnityEngine.UI;
using Entitas;
using UnityEngine.EventSystems;
using I2.Loc;
using CatQuest;

public class InventoryCharacterViewController : MonoBehaviour
{
    /// <summary>
    /// Raised by OnAnySpellSlotClick for every spell slot click. That listener is wired in
    /// OnEnable, so this fires whether or not the panel is active.
    /// </summary>
    public Relay OnCharacterViewClick = new Relay();
    /// <summary>
    /// Raised by EquipSpell after the slot position is recorded and before equip mode is left, so
    /// listeners can read equippedSpellSlotPosition.
    /// </summary>
    public Relay<SpellAttained> OnSpellEquipped = new Relay<SpellAttained>();
    public Relay<Equipment> OnItemEquipped = new Relay<Equipment>();
    /// <summary>
    /// Raised from the slot enter handler, not from clicks, and only when the entered slot holds a
    /// spell.
    /// </summary>
    public Relay<SpellAttained> OnEquippedSpellSlotClick = new Relay<SpellAttained>();
    /// <summary>
    /// Carries true or false only when equip mode actually changes. The direct resets in Enable and
    /// ReactToOtherSpellEquipped do not raise it.
    /// </summary>
    public Relay<bool> OnSpellEquipMode = new Relay<bool>();
    /// <summary>
    /// Raised by Submit when the selected item or spell belongs to the other character.
    /// </summary>
    public Relay OnEquipFail = new Relay();

    /// <summary>
    /// When false, Submit ignores the equipment tab, the selected item panel is hidden, and on the
    /// equipment tab the character image is not dimmed and the emblem is hidden.
    /// </summary>
    public bool isEqInventoryActive { get; set; } = true;

    public bool isInSpellEquipMode { get; private set; }
    
    /// <summary>
    /// Set by EquipSpell from the target slot, just before OnSpellEquipped is raised.
    /// </summary>
    public Vector3 equippedSpellSlotPosition { get; private set; }

    /// <summary>
    /// Set only by Enable and Disable, which copy it to the stats and spell slot controllers. Most
    /// view rules below read it to tell the active panel from the inactive one.
    /// </summary>
    public bool isActive;

    [Header("[ External References ]")]
    [SerializeField] private CharacterSpellSlotsViewController spellSlotsViewController;
    [SerializeField] private CharacterRenderCamera characterRenderCamera;
    [SerializeField] private Button touchAreaButton;
    [SerializeField] private CanvasGroup emblemCanvasGroup;
    [SerializeField] private RawImage characterImage;
    [SerializeField] private CharacterStatsViewController characterStatsViewController;
    [SerializeField] private SelectedItemViewController selectedItemViewController;
    [SerializeField] private SelectedSpellViewController selectedSpellViewController;
    [SerializeField] private CanvasGroup instructionCanvasGroup;
    [SerializeField] private Image dottedHealthBar;

    private PlayerCharacter playerCharacter;
    private InventoryTabType tabType;
    /// <summary>
    /// Indexed by (int)EquipmentPartType, and null means the part is empty. GetCurrentEquippedData
    /// fills it in place from game state, and TearDown clears it.
    /// </summary>
    private Equipment[] equippedItems = new Equipment[3];
    /// <summary>
    /// Index is the spell slot number, 0 to 3, and null means an empty slot. Lookups compare spell
    /// data, not SpellAttained instances.
    /// </summary>
    private SpellAttained[] equippedSpells = new SpellAttained[4];
    /// <summary>
    /// Set from outside through SetSelectedItem and SetSelectedSpell and may be null. Submit and
    /// the update methods check for null before use.
    /// </summary>
    private Equipment selectedItem;
    private SpellAttained selectedSpell;

    private bool isEquipmentTab => tabType == InventoryTabType.Equipments;
    private bool isSpellTab => tabType == InventoryTabType.Spells;

    [SerializeField] private TMPro.TextMeshProUGUI swapInstruction;

    /// <summary>
    /// Wired for the component's whole enabled lifetime, separate from the listeners that Enable
    /// and Disable add and remove.
    /// </summary>
    private void OnEnable()
    {
        spellSlotsViewController.OnSpellSlotClick.AddListener(OnAnySpellSlotClick);
    }

    private void OnDisable()
    {
        spellSlotsViewController.OnSpellSlotClick.RemoveListener(OnAnySpellSlotClick);
    }

    /// <summary>
    /// The slot index is ignored, so any slot click is reported the same way.
    /// </summary>
    private void OnAnySpellSlotClick(int slotIndex)
    {
        OnCharacterViewClick.Dispatch();
    }

    /// <summary>
    /// The mode flag is cleared without a dispatch before EnterSpellEquipMode runs. That lets
    /// EnterSpellEquipMode's guard pass and raise OnSpellEquipMode(true) even if the flag was left
    /// set. The slot listeners added here are removed in Disable.
    /// </summary>
    public void Enable(bool enableSpellEquipMode = false)
    {
        isActive = true;

        characterStatsViewController.isActive = isActive;
        spellSlotsViewController.isActive = isActive;
        
        selectedItemViewController.OnEquipButtonClick.AddListener(SendSubmitInput);
        selectedSpellViewController.OnEquipButtonClick.AddListener(SendSubmitInput);

        isInSpellEquipMode = false;
        if (enableSpellEquipMode)
        {
            EnterSpellEquipMode();
        }

        // Snaps the swap hint hidden. UpdateSwapGroup fades it back later according to isActive
        // and the tab.
        instructionCanvasGroup.alpha = 0;

        spellSlotsViewController.OnSpellSlotClick.AddListener(spellSlotsViewController_OnSpellSlotClick);
        spellSlotsViewController.OnSpellSlotEnter.AddListener(spellSlotsViewController_OnSpellSlotEnter);
    }

    /// <summary>
    /// Reverses Enable. ExitSpellEquipMode raises OnSpellEquipMode(false) only if equip mode was
    /// on, and the pulsing ranged weapon health bar is hidden.
    /// </summary>
    public void Disable()
    {
        isActive = false;

        characterStatsViewController.isActive = isActive;
        spellSlotsViewController.isActive = isActive;
        
        selectedItemViewController.OnEquipButtonClick.RemoveListener(SendSubmitInput);
        selectedSpellViewController.OnEquipButtonClick.RemoveListener(SendSubmitInput);

        ExitSpellEquipMode();

        instructionCanvasGroup.alpha = 0;

        spellSlotsViewController.OnSpellSlotClick.RemoveListener(spellSlotsViewController_OnSpellSlotClick);
        spellSlotsViewController.OnSpellSlotEnter.RemoveListener(spellSlotsViewController_OnSpellSlotEnter);
        dottedHealthBar.enabled = false;
    }

    /// <summary>
    /// Chooses the cat or dog default skin for the render camera, and any value other than Cat gets
    /// the dog skin. The touch area listener added here is removed in TearDown.
    /// </summary>
    public void Initialize(PlayerCharacter playerCharacter)
    {
        this.playerCharacter = playerCharacter;

        var inventoryConfig = SingletonScriptableObject<InventoryConfig>.Instance;
        var defaultSkinData = playerCharacter == PlayerCharacter.Cat
            ? inventoryConfig.catDefaultSkinData
            : inventoryConfig.dogDefaultSkinData;
        
        characterRenderCamera.SetDefaultSkinData(defaultSkinData);
        touchAreaButton.OnPointerClickAsRelay().AddListener(touchAreaButton_OnPointerClick);
    }

    /// <summary>
    /// Clears only the local arrays and does not call Commit, so game state keeps its equipment and
    /// spells.
    /// </summary>
    public void TearDown()
    {
        for (int i = 0; i < equippedItems.Length; i++)
        {
            equippedItems[i] = null;
        }

        for (int i = 0; i < equippedSpells.Length; i++)
        {
            equippedSpells[i] = null;
        }

        touchAreaButton.OnPointerClickAsRelay().RemoveListener(touchAreaButton_OnPointerClick);
    }

    public void SetSelectedItem(Equipment equipment)
    {
        selectedItem = equipment;
    }

    public void SetSelectedSpell(SpellAttained spell)
    {
        selectedSpell = spell;
    }
    /// <summary>
    /// Picks the controller used to read spell inputs. If none has been used yet it takes the first
    /// joystick, then the keyboard, then null. A mouse counts as the keyboard, or as null when
    /// there is no keyboard.
    /// </summary>
    private Rewired.Controller GetActiveController(int playerId = 0)
    {
        var player = Rewired.ReInput.players.GetPlayer(playerId);
        Rewired.Controller activeController = player.controllers.GetLastActiveController();
        if (activeController == null)
        {
            // if there is no active controller, just return the first controller that is found
            if (player.controllers.joystickCount > 0)
                activeController = player.controllers.Joysticks[0];
            else
                activeController = player.controllers.hasKeyboard ? player.controllers.Keyboard : null;
        }
        else if (activeController.type == Rewired.ControllerType.Mouse)
        {
            activeController = player.controllers.hasKeyboard ? player.controllers.Keyboard : null;
        }
        return activeController;
    }
    /// <summary>
    /// Returns true when the action is consumed. In equip mode, Spell1 to Spell4 place the selected
    /// spell into slots 0 to 3, directions are swallowed with no effect, and both Submit and Cancel
    /// leave the mode. Outside equip mode only Submit is consumed.
    /// </summary>
    public bool HandleInput(UIInputActions action, int playerId = 0)
    {
        var result = true;

        if (isInSpellEquipMode)
        {
            var activeController = GetActiveController(playerId);
            // Only a joystick is remapped. For example, TopRight becomes Spell2 and equips into
            // slot 1, while keyboard actions reach the switch unchanged.
            if (activeController != null && activeController.type == Rewired.ControllerType.Joystick)
            {
                switch (action)
                {
                    case UIInputActions.TopLeft:
                        action = UIInputActions.Spell1;
                        break;
                    case UIInputActions.TopRight:
                        action = UIInputActions.Spell2;
                        break;
                    case UIInputActions.BottomLeft:
                        action = UIInputActions.Spell3;
                        break;
                    case UIInputActions.BottomRight:
                        action = UIInputActions.Spell4;
                        break;
                }
            }
            // Unlike a slot click, these cases call EquipSpell directly without first clearing the
            // target slot or any other slot holding the same spell.
            switch (action)
            {
                case UIInputActions.Up:
                case UIInputActions.Down:
                case UIInputActions.Left:
                case UIInputActions.Right:
                    break;
                case UIInputActions.Spell1:
                    EquipSpell(selectedSpell, 0);
                    break;
                case UIInputActions.Spell2:
                    EquipSpell(selectedSpell, 1);
                    break;
                case UIInputActions.Spell3:
                    EquipSpell(selectedSpell, 2);
                    break;
                case UIInputActions.Spell4:
                    EquipSpell(selectedSpell, 3);
                    break;
                case UIInputActions.Cancel:
                    Cancel();
                    break;
                case UIInputActions.Submit:
                    Cancel();
                    break;
                default:
                    result = false;
                    break;
            }
        }
        else
        {
            if (action == UIInputActions.Submit)
            {
                Submit();
            }
            else
            {
                result = false;
            }
        }

        return result;
    }

    /// <summary>
    /// In equip mode the target slot is cleared, then the selected spell is removed from any other
    /// slot, then it is placed. For example, with the selected spell in slot 2 and a click on a
    /// filled slot 0, both slots are emptied and the spell goes into slot 0. Each step calls
    /// UpdateView and Commit. Outside equip mode, clicking a filled slot empties it.
    /// </summary>
    private void spellSlotsViewController_OnSpellSlotClick(int slotIndex)
    {
        if (isInSpellEquipMode)
        {
            if (IsAnySpellEquippedInSlot(slotIndex))
            {
                UnequipSpell(slotIndex);
            }

            if (IsSpellEquipped(selectedSpell))
            {
                UnequipSpell(GetSlotIndexOfSpell(selectedSpell));
            }

            EquipSpell(selectedSpell, slotIndex);
        }
        else
        {
            if (IsAnySpellEquippedInSlot(slotIndex))
            {
                UnequipSpell(slotIndex);
            }
        }
    }

    /// <summary>
    /// Called when the pointer enters a slot. Empty slots raise nothing.
    /// </summary>
    private void spellSlotsViewController_OnSpellSlotEnter(int slotIndex)
    {
        if (IsAnySpellEquippedInSlot(slotIndex))
        {
            OnEquippedSpellSlotClick.Dispatch(equippedSpells[slotIndex]);
        }
    }

    /// <summary>
    /// Leaves equip mode and reloads both arrays from game state before setting tabType. UpdateView
    /// reads tabType, so it must be assigned before the refresh. UpdateView already shows or hides
    /// the stats over 0.25 seconds, and the switch then repeats that with the requested duration.
    /// </summary>
    public void ShowForTabType(InventoryTabType tabType, float duration)
    {
        ExitSpellEquipMode();

        GetCurrentEquippedData();

        this.tabType = tabType;
        UpdateView();

        // With no duration the emblem snaps to zero, and UpdateCharacterEmblem then fades it to
        // its target over activeTransitionTime.
        if (duration <= 0)
        {
            emblemCanvasGroup.alpha = 0;
        }

        switch (tabType)
        {
            case InventoryTabType.Equipments:
                characterStatsViewController.Show(duration);
                spellSlotsViewController.Hide(duration);
                break;
            case InventoryTabType.Spells:
                characterStatsViewController.Hide(duration);
                spellSlotsViewController.Show(duration);
                break;
            case InventoryTabType.Map:
            case InventoryTabType.RoyalArts:
            case InventoryTabType.Options:
                characterStatsViewController.Hide(duration);
                spellSlotsViewController.Hide(duration);
                if (duration <= 0)
                {
                    selectedItemViewController.canvasGroup.alpha = 0;
                    selectedSpellViewController.canvasGroup.alpha = 0;
                }
                else
                {
                    // SetUpdate(true) runs these DOTween fades on unscaled time, so they still
                    // play while the game's time scale is zero.
                    selectedItemViewController.canvasGroup.DOFade(0f, duration)
                        .SetUpdate(true);
                    selectedSpellViewController.canvasGroup.DOFade(0f, duration)
                        .SetUpdate(true);
                }
                break;
        }
    }

    /// <summary>
    /// On the equipment tab, Submit toggles the selected item in or out of its part. On the spells
    /// tab, an equipped spell is removed, but an unequipped one only toggles equip mode. The slot
    /// is then picked by a slot click or a spell input. The early returns skip the refresh at the
    /// end.
    /// </summary>
    private void Submit()
    {
        if (tabType == InventoryTabType.Equipments)
        {
            if (selectedItem == null)
                return;
            if (!isEqInventoryActive)
                return;

            var otherPartner = Contexts.sharedInstance.gameState.GetEquipmentOwner(selectedItem);
            // Blocks only an item owned by the other character. An item with any other owner value
            // passes.
            if ((playerCharacter == PlayerCharacter.Cat && otherPartner == Owner.Dog) || (playerCharacter == PlayerCharacter.Dog && otherPartner == Owner.Cat))
            {
                OnEquipFail.Dispatch();
                return;
            }

            if (IsItemEquipped(selectedItem))
            {
                UnequipItem(selectedItem);
            }
            else
            {
                EquipItem(selectedItem);
            }
        }
        else if (tabType == InventoryTabType.Spells)
        {
            if (selectedSpell == null)
                return;
            
            var otherPartner = Contexts.sharedInstance.gameState.GetSpellOwner(selectedSpell);
            
            if ((playerCharacter == PlayerCharacter.Cat && otherPartner == Owner.Dog) || (playerCharacter == PlayerCharacter.Dog && otherPartner == Owner.Cat))
            {
                OnEquipFail.Dispatch();
                return;
            }

            if (IsSpellEquipped(selectedSpell))
            {
                UnequipSpell(GetSlotIndexOfSpell(selectedSpell));
            }
            else
            {
                // Go into modes
                if (isInSpellEquipMode)
                {
                    ExitSpellEquipMode();
                    Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.buttonSFX);
                }
                else
                {
                    EnterSpellEquipMode();
                    Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.buttonSFX);
                }
            }
        }

        UpdateView();
    }

    /// <summary>
    /// Does nothing outside equip mode, so Cancel only ever leaves the mode.
    /// </summary>
    private void Cancel()
    {
        if (isInSpellEquipMode)
        {
            ExitSpellEquipMode();
            Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.buttonSFX);
            UpdateView();
        }
    }

    /// <summary>
    /// Called when the other character takes an item. The part is cleared only if it holds that
    /// same instance, and no Commit is sent from here.
    /// </summary>
    public void ReactToOtherItemEquipped(Equipment equipment)
    {
        if (equippedItems[(int) equipment.itemData.partType] == equipment)
        {
            equippedItems[(int) equipment.itemData.partType] = null;
            UpdateView();
        }
    }

    /// <summary>
    /// Matches by spell data. If a slot holds it, UnequipSpell clears, refreshes and commits, and
    /// the method returns. When no slot matches in single player, the mode flag is cleared without
    /// a dispatch, and UpdateView carries the change to the slots.
    /// </summary>
    public void ReactToOtherSpellEquipped(SpellAttained spell)
    {
        for(int i = 0; i < 4; i++)
        {
            if(equippedSpells[i] != null 
            && equippedSpells[i].data == spell.data)
            {
                UnequipSpell(i);
                return;
            }
        }
        if(Contexts.sharedInstance.gameState.gameMode.value == GameMode.SinglePlayer)
        {
            isInSpellEquipMode = false;
            UpdateView();
        }
    }
    /// <summary>
    /// Ignored in two-player mode or while this panel is active. Otherwise this panel's slot click
    /// handler is attached while the partner is in equip mode, and the Contains check stops it
    /// being added twice. It is detached again when the partner leaves the mode.
    /// </summary>
    public void ReactToOtherSpellEquipMode(bool isInSpellEquipMode)
    {
        if(Contexts.sharedInstance.gameState.gameMode.value == GameMode.TwoPlayer ||isActive)
            return;
        if(isInSpellEquipMode)
        {
            if(!spellSlotsViewController.OnSpellSlotClick.Contains(spellSlotsViewController_OnSpellSlotClick))
                spellSlotsViewController.OnSpellSlotClick.AddListener(spellSlotsViewController_OnSpellSlotClick);
        }
        else
            spellSlotsViewController.OnSpellSlotClick.RemoveListener(spellSlotsViewController_OnSpellSlotClick);
    }

    /// <summary>
    /// Acts only on the equipment and spell tabs and only while this panel is inactive, since the
    /// third check also excludes Options. A left click queues a SwapCharacter input action for
    /// player 0.
    /// </summary>
    private void touchAreaButton_OnPointerClick(PointerEventData eventData)
    {
        if (tabType == InventoryTabType.Map)
            return;

        if (tabType == InventoryTabType.RoyalArts)
            return;

        if (!(isEquipmentTab || isSpellTab) || isActive)
            return;

        if (eventData.button == PointerEventData.InputButton.Left)
        {
            Contexts.sharedInstance.input.CreateInputAction(0, (int)UIInputActions.SwapCharacter);
        }
    }

    /// <summary>
    /// Needs playerCharacter from Initialize to find the entity. The player id goes to both
    /// selected panels first, and then each part of the view is rebuilt from the local arrays and
    /// the selection.
    /// </summary>
    public void UpdateView()
    {
        var gameEntity = Contexts.sharedInstance.game.GetEntityWithPlayerCharacter(playerCharacter);
        selectedItemViewController.SetPlayerId(gameEntity.playerId.value);
        selectedSpellViewController.SetPlayerId(gameEntity.playerId.value);
        UpdateCharacterImage();
        UpdateCharacterStats();
        UpdateSelectedItem();
        UpdateSpellSlots();
        UpdateSelectedSpell();
        UpdateSwapGroup();
        UpdateCharacterEmblem();
    }

    /// <summary>
    /// Re-sends the whole loadout each time, not only what changed. Filled parts and slots get
    /// equip commands and empty ones get unequip commands. The owner is Cat for the cat and Dog for
    /// any other value.
    /// </summary>
    private void Commit()
    {
        var owner = playerCharacter == PlayerCharacter.Cat ? Owner.Cat : Owner.Dog;
        for (int i = 0; i < 3; i++)
        {
            if (equippedItems[i] != null)
            {
                Contexts.sharedInstance.gameState.CreateEquipItemCommand(equippedItems[i].itemData, owner,
                    (EquipmentPartType) i);
            }
            else
            {
                Contexts.sharedInstance.gameState.CreateUnequipItemCommand(owner, (EquipmentPartType) i);
            }
        }

        for (int i = 0; i < 4; i++)
        {
            if (equippedSpells[i] != null)
            {
                Contexts.sharedInstance.gameState.CreateEquipSpellCommand(equippedSpells[i].data, owner, i);
            }
            else
            {
                Contexts.sharedInstance.gameState.CreateUnequipSpellCommand(owner, i);
            }
        }
    }

    /// <summary>
    /// Overwrites both arrays in place with what game state holds for this character.
    /// </summary>
    private void GetCurrentEquippedData()
    {
        Contexts.sharedInstance.gameState.GetEquipmentOnPlayerCharacter(playerCharacter, equippedItems);
        Contexts.sharedInstance.gameState.GetSpellsOnPlayerCharacter(playerCharacter, equippedSpells);
    }

    /// <summary>
    /// Empty parts pass a null skin to the render camera. The long weapon flag is true only when a
    /// filled part's item data sets it.
    /// </summary>
    private void UpdateCharacterImage()
    {
        for (int i = 0; i < 3; i++)
        {
            EquipmentSkinData skinData = null;
            var isLongWeapon = false;
            if (equippedItems[i] != null)
            {
                skinData = equippedItems[i].itemData.skinData;
                isLongWeapon = equippedItems[i].itemData.isLongWeapon;
            }

            switch ((EquipmentPartType) i)
            {
                case EquipmentPartType.Body:
                    characterRenderCamera.SetArmorSkin(skinData);
                    break;
                case EquipmentPartType.Head:
                    characterRenderCamera.SetHelmetSkin(skinData);
                    break;
                case EquipmentPartType.Weapon:
                    characterRenderCamera.SetWeaponSkin(skinData, isLongWeapon);
                    break;
            }
        }

        // The image is dimmed only on the equipment or spell tab while inactive. The exception is
        // the equipment tab with the equipment inventory off, which stays undimmed. For example,
        // the spells tab on the inactive panel gives the inactive colour.
        var inactive = tabType != InventoryTabType.Map
            && ((isEquipmentTab || isSpellTab) && !isActive);
        inactive = isEquipmentTab && !isEqInventoryActive ? false : inactive;

        var color = inactive
            ? SingletonScriptableObject<InventoryConfig>.Instance.inactiveCharacterColor
            : SingletonScriptableObject<InventoryConfig>.Instance.activeCharacterColor;
        
        // Killing the running colour tween first stops an earlier fade from overriding the new
        // target.
        characterImage.DOKill();
        characterImage.DOColor(color, SingletonScriptableObject<InventoryConfig>.Instance.activeTransitionTime)
            .SetUpdate(true);
    }

    /// <summary>
    /// Attack and magic apply their buff as a percent and round up. For example, attack 9 with buff
    /// 50 gives 9 × 1.5 = 13.5, shown as 14. Stat changes are reset to zero here, and
    /// UpdateSelectedItem sets them again later in the same UpdateView.
    /// </summary>
    private void UpdateCharacterStats()
    {
        var gameEntity = Contexts.sharedInstance.game.GetEntityWithPlayerCharacter(playerCharacter);
        var attack = Mathf.CeilToInt(gameEntity.stats.attack.Value * (1f + (gameEntity.stats.attackBuff.Value / 100f)));
        var magic = Mathf.CeilToInt(gameEntity.stats.magic.Value * (1f + (gameEntity.stats.magicBuff.Value / 100f)));
        var defence = gameEntity.GetMaxDefence();
        var hpReductionPercent = gameEntity.hasRangedWeaponHPReduction ? gameEntity.rangedWeaponHPReduction.percentage : 1f;
        var health = gameEntity.health.value;
        var maxHealth = gameEntity.GetMaxHealth();
        var mana = gameEntity.mana.value;
        var maxMana = gameEntity.stats.mana.Value;
        characterStatsViewController.SetStats(attack, magic, defence, mana, maxMana, health, maxHealth, hpReductionPercent);
        characterStatsViewController.SetStatChanges(0, 0, 0, 0, 0, 0);
        characterStatsViewController.UpdateView();

        if (isEquipmentTab)
        {
            characterStatsViewController.Show(0.25f);
        }
        else
        {
            characterStatsViewController.Hide(0.25f);
        }
    }

    /// <summary>
    /// Empty slots get a null icon. Equip mode is pushed to the slot view with every refresh, so
    /// direct flag changes also show.
    /// </summary>
    private void UpdateSpellSlots()
    {
        for (int i = 0; i < 4; i++)
        {
            // Fill in slot icons
            Sprite spell = equippedSpells[i] != null ? equippedSpells[i].data.icon : null;
            spellSlotsViewController.SetValue(i, spell);
        }

        spellSlotsViewController.SetEquipMode(isInSpellEquipMode);
        spellSlotsViewController.UpdateView();
    }

    /// <summary>
    /// Hidden unless the equipment tab is shown, this panel is active, an item is selected and the
    /// equipment inventory is on. Every Get...StatChange call below reads selectedItem without a
    /// null check and relies on this guard.
    /// </summary>
    void UpdateSelectedItem()
    {
        if (!isEquipmentTab || !isActive ||  selectedItem == null || !isEqInventoryActive)
        {
            selectedItemViewController.Hide(0.25f);
            return;
        }

        selectedItemViewController.Show(0.25f);

        var gameEntity = Contexts.sharedInstance.game.GetEntityWithPlayerCharacter(playerCharacter);
        var level = selectedItem.level;
        var equipmentName = LocalizationHelper.GetEquipmentName(selectedItem.itemData);
        var atk = selectedItem.attack;
        var magic = selectedItem.magic;
        var hp = selectedItem.health;
        var def = selectedItem.defence;
        var description = LocalizationHelper.GetEquipmentPassiveDescription(selectedItem.itemData);
        selectedItemViewController.SetValues(level, equipmentName, atk, magic, hp, def, description, selectedItem.itemData);

        var isWeapon = selectedItem.itemData.partType == EquipmentPartType.Weapon;
        var isRangedWeapon = selectedItem.itemData.weaponType == WeaponType.Ranged;
        var hpPenalty = Contexts.sharedInstance.config.gameConfig.value.weaponSettings.rangedWeaponHealthPenalty;
        // The last stat change argument is 0 for a non-weapon, 1 for a melee weapon and the
        // configured penalty for a ranged weapon.
        var currentPenaltyPercentage = isWeapon ? isRangedWeapon ? hpPenalty : 1 : 0;

        var currentEquipment = equippedItems[(int)selectedItem.itemData.partType];
        // A selected ranged weapon makes the dotted health bar pulse its alpha between 1 and 0.3
        // every 0.2 seconds, forever, on unscaled time. Any other selection hides the bar.
        if (isActive && isWeapon && isRangedWeapon)
        {
            dottedHealthBar.enabled = true;
            dottedHealthBar.DOKill();
            dottedHealthBar.SetAlpha(1f);
            dottedHealthBar.DOFade(0.3f, 0.2f)
                .SetLoops(-1, LoopType.Yoyo)
                .SetEase(Ease.Linear)
                .SetUpdate(true);
        }
        else
        {
            dottedHealthBar.enabled = false;
            dottedHealthBar.DOKill();
        }
        

        var oldHealth = gameEntity.stats.health.baseValue;
        var selectedItemhealth = GetSelectedItemHealth(selectedItem, oldHealth);
        if (currentEquipment != null)
        {
            var currentItemHealth = GetSelectedItemHealth(currentEquipment, oldHealth);
            characterStatsViewController.SetStatChanges(GetAttackStatChange(), GetMagicStatChange(), GetDefenceStatChange(), GetHealthStatChange(), 0, currentPenaltyPercentage);
            // The bar is hidden again when the selected weapon is the one already in that part.
            if (currentEquipment == selectedItem)
            {
                dottedHealthBar.enabled = false;
                dottedHealthBar.rectTransform.DOKill();
            }
        }
        else
        {
            characterStatsViewController.SetStatChanges(GetAttackStatChange(), GetMagicStatChange(), GetDefenceStatChange(), GetHealthStatChange(), 0, currentPenaltyPercentage);
        }

        selectedItemViewController.SetEquipped(IsItemEquipped(selectedItem));
        characterStatsViewController.UpdateView();
        selectedItemViewController.UpdateView();
    }

    /// <summary>
    /// Hidden unless the spells tab is shown, this panel is active and a spell is selected. The
    /// value text depends on the spell's name. Healpaw shows a heal tick amount, Manapaw and
    /// Gravi-ruff show the raw effect value, and Purrserk and Furry Shield show it as a percent.
    /// Any other spell shows damage. With no primary effect the value text stays null.
    /// </summary>
    void UpdateSelectedSpell()
    {
        if (!isSpellTab || !isActive || selectedSpell == null)
        {
            selectedSpellViewController.Hide(0.25f);
            return;
        }

        selectedSpellViewController.Show(0.25f);

        string spellName = LocalizationHelper.GetSpellName(selectedSpell.data);
        string description = LocalizationHelper.GetSpellDescription(selectedSpell.data);

        // CALCULATE SPELL VALUE STATS and DESCRIPTIONS BASED ON SPELL TYPE and PRIMARY EFFECT
        var primaryEffect = selectedSpell.data.GetPrimaryEffect();
        var gameEntity = Contexts.sharedInstance.game.GetEntityWithPlayerCharacter(playerCharacter);
        string spellValueString = null;
        if (primaryEffect != null)
        {
            // Spells scale from magic with its buff, not from attack.
            var atk = Mathf.CeilToInt(gameEntity.stats.magic.Value * (1f + (gameEntity.stats.magicBuff.Value / 100f)));
            var effectBaseValue = Formula.GetSpellEffectValue(primaryEffect.value, primaryEffect.valuePerLevel, selectedSpell.level);
            switch (selectedSpell.data.spellName)
            { 
                case "Healpaw":
                    var healPawTickAmpount = Formula.GetHealpawTickAmount(primaryEffect.value, primaryEffect.valuePerLevel, selectedSpell.level, atk, gameEntity.passiveStats.healpawBuff.Value);
                    spellValueString = healPawTickAmpount.ToString();
                    break;

                case "Manapaw":
                case "Gravi-ruff":
                    spellValueString = effectBaseValue.ToString();
                    break;

                case "Purrserk":
                case "Furry Shield":
                    spellValueString = string.Format("{0}%", effectBaseValue);
                    break;

                default:
                    var elementalBuff = gameEntity.stats.GetElementalBuff(selectedSpell.data.elementalType);
                    // The base damage is floor(magic × effect / 100), at least 1, and is passed
                    // through CalculateDamage with the element buff, again at least 1. For
                    // example, magic 20 with effect 150 gives a base of 30.
                    spellValueString = Mathf.Max(Formula.CalculateDamage(Mathf.Max(Mathf.FloorToInt(atk * effectBaseValue / 100f), 1), elementalBuff, 0, 0), 1).ToString();
                    break;
            }
        }

        // A spell without its own stat icon uses the icon from its description helper.
        Sprite statIcon = selectedSpell.data.statIcon != null ? selectedSpell.data.statIcon : selectedSpell.data.GetIconForSpellDescription();
        Color statIconColor = selectedSpell.data.GetColorForSpellDescription();
        selectedSpellViewController.SetValues(selectedSpell.level, spellName, spellValueString, statIcon, statIconColor, description, selectedSpell.data.manaCost);
        selectedSpellViewController.SetEquipped(IsSpellEquipped(selectedSpell));
        characterStatsViewController.UpdateView();
        selectedSpellViewController.UpdateView();
    }

    /// <summary>
    /// The swap hint is fully visible only on the inactive panel, and never on Map, Options or
    /// RoyalArts. Touch input shows the tap to switch text, and other input shows the action to
    /// swap text.
    /// </summary>
    void UpdateSwapGroup()
    {
        float instructionCanvasAlpha = isActive ? 0 : 1;
        instructionCanvasAlpha *= (tabType == InventoryTabType.Map || tabType == InventoryTabType.Options || tabType == InventoryTabType.RoyalArts) ? 0 : 1;
        instructionCanvasGroup.DOFade(instructionCanvasAlpha, 0.25f).SetUpdate(true);

        var isTouch = Contexts.sharedInstance.input.inputSystemType.value == InputSystemType.Touch;
        swapInstruction.text = isTouch ? ScriptLocalization.Script.INVENTORY_TAPTOSWITCH : ScriptLocalization.Script.INVENTORY_ACTION_TO_SWAP;
    }

    /// <summary>
    /// The slot index must be 0 to 3. There is no bounds check.
    /// </summary>
    private bool IsAnySpellEquippedInSlot(int slotIndex)
    {
        return equippedSpells[slotIndex] != null;
    }

    /// <summary>
    /// Compares by reference. Another Equipment object with the same data does not count, unlike
    /// spells.
    /// </summary>
    private bool IsItemEquipped(Equipment item)
    {
        var partIndex = (int) item.itemData.partType;
        return equippedItems[partIndex] == item;
    }

    /// <summary>
    /// Any slot holding the same spell data counts, even through a different SpellAttained object.
    /// A null spell gives false.
    /// </summary>
    private bool IsSpellEquipped(SpellAttained spell)
    {
        if (spell != null)
        {
            for (int i = 0; i < 4; i++)
            {
                if (equippedSpells[i] != null && equippedSpells[i].data == spell.data)
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Returns -1 when the spell is in no slot. Both callers check IsSpellEquipped first.
    /// </summary>
    private int GetSlotIndexOfSpell(SpellAttained spell)
    {
        for (int i = 0; i < 4; i++)
        {
            if (equippedSpells[i] != null && equippedSpells[i].data == spell.data)
            {
                return i;
            }
        }

        return -1;
    }

    /// <summary>
    /// Overwrites the slot without clearing other slots, so callers must remove duplicates first.
    /// It leaves equip mode before UpdateView, so the refreshed slots show the mode as off, and
    /// then commits.
    /// </summary>
    private void EquipSpell(SpellAttained spell, int slot)
    {
        VibrationController.Instance.LightRumble(playerCharacter);
        
        equippedSpells[slot] = spell;

        equippedSpellSlotPosition = spellSlotsViewController.GetSlotPosition(slot);
        Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.spellEquippedSFX);

        OnSpellEquipped.Dispatch(spell);

        ExitSpellEquipMode();

        UpdateView();
        Commit();
    }

    /// <summary>
    /// Clears the slot, plays the unequip sound, refreshes and commits. The index must name a valid
    /// slot, so -1 would fail.
    /// </summary>
    private void UnequipSpell(int slotIndex)
    {
        equippedSpells[slotIndex] = null;
        Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.spellUnequippedSFX);

        UpdateView();
        Commit();
    }

    /// <summary>
    /// Replaces whatever was in the item's part. Only the part index is used, so one item can fill
    /// only its own part.
    /// </summary>
    private void EquipItem(Equipment item)
    {
        VibrationController.Instance.LightRumble(playerCharacter);
        
        var partIndex = (int) item.itemData.partType;
        equippedItems[partIndex] = item;
        Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.equipmentEquippedSFX);

        OnItemEquipped.Dispatch(item);

        UpdateView();
        Commit();
    }

    private void UnequipItem(Equipment item)
    {
        var partIndex = (int) item.itemData.partType;
        equippedItems[partIndex] = null;
        Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.equipmentUnequippedSFX);

        UpdateView();
        Commit();
    }

    /// <summary>
    /// Guarded so OnSpellEquipMode fires only on a real change, and the slot view is updated right
    /// away without a full refresh.
    /// </summary>
    private void EnterSpellEquipMode()
    {
        if (!isInSpellEquipMode)
        {
            isInSpellEquipMode = true;
            spellSlotsViewController.SetEquipMode(isInSpellEquipMode);
            spellSlotsViewController.UpdateView();
            OnSpellEquipMode.Dispatch(isInSpellEquipMode);
        }
    }

    private void ExitSpellEquipMode()
    {
        if (isInSpellEquipMode)
        {
            isInSpellEquipMode = false;
            spellSlotsViewController.SetEquipMode(isInSpellEquipMode);
            spellSlotsViewController.UpdateView();
            OnSpellEquipMode.Dispatch(isInSpellEquipMode);
        }
    }

    /// <summary>
    /// Queues a Submit input action for player 0 rather than calling Submit directly.
    /// </summary>
    private void SendSubmitInput()
    {
        Contexts.sharedInstance.input.CreateInputAction(0, (int)UIInputActions.Submit);
    }

    /// <summary>
    /// Adds or subtracts the passive percent of the given base health, rounded up, to the item's
    /// own health. For example, base 40 with IncreaseHP 25 gives +10, so an item with health 5
    /// yields 15.
    /// </summary>
    private int GetSelectedItemHealth(Equipment equipment, int baseHealth)
    {
        var extraHp = 0;

        if (equipment.itemData.passiveAbility.type == PassiveType.IncreaseHP)
        {
            var p = equipment.itemData.passiveAbility.intValue / 100f;
            extraHp += Mathf.CeilToInt(baseHealth * p);
        }

        if (equipment.itemData.passiveAbility.type == PassiveType.ReduceHP)
        {
            var p = equipment.itemData.passiveAbility.intValue / 100f;
            extraHp -= Mathf.CeilToInt(baseHealth * p);
        }

        return equipment.health + extraHp;
    }

    /// <summary>
    /// Treats the entity's attack and buff as already including the worn item in the same part. The
    /// worn item's values are taken away before the selected item's are added, and a passive counts
    /// only if it is AttackStatBuff. GetStatChange does the arithmetic.
    /// </summary>
    private int GetAttackStatChange()
    {
        var entity = Contexts.sharedInstance.game.GetEntityWithPlayerCharacter(playerCharacter);
        var attack = entity.stats.attack.Value;
        var attackBuff = entity.stats.attackBuff.Value;
        
        var currentItemAttack = 0;
        var currentItemAttackBuff = 0;
        var currentItem = equippedItems[(int) selectedItem.itemData.partType];
        if (currentItem != null)
        {
            currentItemAttack = currentItem.attack;
            currentItemAttackBuff = currentItem.itemData.passiveAbility.type == PassiveType.AttackStatBuff
                ? currentItem.itemData.passiveAbility.intValue
                : 0;
        }
        
        var selectedItemAttack = selectedItem.attack;
        var selectedItemAttackBuff = selectedItem.itemData.passiveAbility.type == PassiveType.AttackStatBuff
            ? selectedItem.itemData.passiveAbility.intValue
            : 0;

        return GetStatChange(attack, attackBuff, currentItemAttack, currentItemAttackBuff, selectedItemAttack,
            selectedItemAttackBuff);
    }

    /// <summary>
    /// Works like the attack version, but for magic, and counts only MagicStatBuff passives.
    /// </summary>
    private int GetMagicStatChange()
    {
        var entity = Contexts.sharedInstance.game.GetEntityWithPlayerCharacter(playerCharacter);
        var magic = entity.stats.magic.Value;
        var magicBuff = entity.stats.magicBuff.Value;
        
        var currentItemMagic = 0;
        var currentItemMagicBuff = 0;
        var currentItem = equippedItems[(int) selectedItem.itemData.partType];
        if (currentItem != null)
        {
            currentItemMagic = currentItem.magic;
            currentItemMagicBuff = currentItem.itemData.passiveAbility.type == PassiveType.MagicStatBuff
                ? currentItem.itemData.passiveAbility.intValue
                : 0;
        }
        
        var selectedItemMagic = selectedItem.magic;
        var selectedItemMagicBuff = selectedItem.itemData.passiveAbility.type == PassiveType.MagicStatBuff
            ? selectedItem.itemData.passiveAbility.intValue
            : 0;

        return GetStatChange(magic, magicBuff, currentItemMagic, currentItemMagicBuff, selectedItemMagic,
            selectedItemMagicBuff);
    }

    /// <summary>
    /// Works like the attack version, but for defence, and counts only DefenceStatBuff passives.
    /// </summary>
    private int GetDefenceStatChange()
    {
        var entity = Contexts.sharedInstance.game.GetEntityWithPlayerCharacter(playerCharacter);
        var defence = entity.stats.defence.Value;
        var defenceBuff = entity.stats.defenceBuff.Value;
        
        var currentItemDefence = 0;
        var currentItemDefenceBuff = 0;
        var currentItem = equippedItems[(int) selectedItem.itemData.partType];
        if (currentItem != null)
        {
            currentItemDefence = currentItem.defence;
            currentItemDefenceBuff = currentItem.itemData.passiveAbility.type == PassiveType.DefenceStatBuff
                ? currentItem.itemData.passiveAbility.intValue
                : 0;
        }
        
        var selectedItemDefence = selectedItem.defence;
        var selectedItemDefenceBuff = selectedItem.itemData.passiveAbility.type == PassiveType.DefenceStatBuff
            ? selectedItem.itemData.passiveAbility.intValue
            : 0;

        return GetStatChange(defence, defenceBuff, currentItemDefence, currentItemDefenceBuff, selectedItemDefence,
            selectedItemDefenceBuff);
    }

    /// <summary>
    /// Works like GetStatChange, with IncreaseHP and ReduceHP passives as signed buff percents and
    /// a ranged penalty multiplier on each total. Both multipliers start from whether the entity
    /// now has a ranged reduction. Each becomes the configured penalty if its own item is a ranged
    /// weapon.
    /// </summary>
    private int GetHealthStatChange()
    {
        var entity = Contexts.sharedInstance.game.GetEntityWithPlayerCharacter(playerCharacter);
        var currentWeapon = equippedItems[(int) selectedItem.itemData.partType];
        var health = entity.stats.health.Value;
        var healthBuff = entity.stats.healthBuff.Value;

        var currentWeaponHealth = 0;
        var currentWeaponHealthBuff = 0;
        var currentPenaltyPercentage = entity.hasRangedWeaponHPReduction
            ? Contexts.sharedInstance.config.gameConfig.value.weaponSettings.rangedWeaponHealthPenalty
            : 1;
        
        if (currentWeapon != null)
        {
            currentWeaponHealth = currentWeapon.health;
            
            if (currentWeapon.itemData.passiveAbility.type == PassiveType.IncreaseHP)
                currentWeaponHealthBuff = currentWeapon.itemData.passiveAbility.intValue;
            if (currentWeapon.itemData.passiveAbility.type == PassiveType.ReduceHP)
                currentWeaponHealthBuff = -currentWeapon.itemData.passiveAbility.intValue;

            if (currentWeapon.itemData.partType == EquipmentPartType.Weapon 
                && currentWeapon.itemData.weaponType == WeaponType.Ranged)
            {
                currentPenaltyPercentage = Contexts.sharedInstance.config.gameConfig.value.weaponSettings.rangedWeaponHealthPenalty;
            }
        }

        var selectedWeaponHealth = selectedItem.health;
        var selectedWeaponHealthBuff = 0;
        var selectedPenaltyPercentage = entity.hasRangedWeaponHPReduction
            ? Contexts.sharedInstance.config.gameConfig.value.weaponSettings.rangedWeaponHealthPenalty
            : 1;
        
        if (selectedItem.itemData.passiveAbility.type == PassiveType.IncreaseHP)
            selectedWeaponHealthBuff = selectedItem.itemData.passiveAbility.intValue;
        if (selectedItem.itemData.passiveAbility.type == PassiveType.ReduceHP)
            selectedWeaponHealthBuff = -selectedItem.itemData.passiveAbility.intValue;

        if (selectedItem.itemData.partType == EquipmentPartType.Weapon 
            && selectedItem.itemData.weaponType == WeaponType.Ranged)
        {
            selectedPenaltyPercentage = Contexts.sharedInstance.config.gameConfig.value.weaponSettings.rangedWeaponHealthPenalty;
        }

        var currentTotalHealth = Mathf.CeilToInt(health * (1f + (healthBuff / 100f)) * currentPenaltyPercentage);

        var healthChange = health - currentWeaponHealth + selectedWeaponHealth;
        var healthBuffChange = healthBuff - currentWeaponHealthBuff + selectedWeaponHealthBuff;
        var newTotalHealth = Mathf.CeilToInt(healthChange * (1f + (healthBuffChange / 100f)) * selectedPenaltyPercentage);
        
        return newTotalHealth - currentTotalHealth;
    }

    /// <summary>
    /// Returns the new buffed total minus the current one, each rounded up. For example, stat 10
    /// with buff 0, a worn item giving 2 and a selected item giving 4 with a 50 buff: the current
    /// total is 10, the new one is 12 × 1.5 = 18, so the change is +8.
    /// </summary>
    private int GetStatChange(int statValue, int buffStatValue, 
        int currentItemStatValue, int currentItemBuffStatValue, 
        int selectedItemStatValue, int selectedItemBuffStatValue)
    {
        var currentTotal = Mathf.CeilToInt(statValue * (1f + (buffStatValue / 100f)));

        var statChange = statValue - currentItemStatValue + selectedItemStatValue;
        var buffStatChange = buffStatValue - currentItemBuffStatValue + selectedItemBuffStatValue;
        var newTotal = Mathf.CeilToInt(statChange * (1f + (buffStatChange / 100f)));

        return newTotal - currentTotal;
    }

    /// <summary>
    /// The emblem shows only on the equipment or spell tab while active, except on the equipment
    /// tab with the equipment inventory off. Earlier fades are killed so the newest target wins.
    /// </summary>
    private void UpdateCharacterEmblem()
    {
        var show = (isEquipmentTab || isSpellTab) && isActive;
        show = isEquipmentTab && !isEqInventoryActive ? false : show;
        var alpha = show ? 1 : 0;

        emblemCanvasGroup.DOKill();
        emblemCanvasGroup.DOFade(alpha, SingletonScriptableObject<InventoryConfig>.Instance.activeTransitionTime)
            .SetUpdate(true);
    }
}
