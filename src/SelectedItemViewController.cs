/*
 * Shows the details of one selected equipment item in a fading panel, and raises
 * OnEquipButtonClick when its equip button gets a left click. Callers store data with SetValues
 * and SetEquipped, then call UpdateView to push it into the labels, stat icons, button sprite and
 * element icon. Nothing stored is drawn until UpdateView runs. Show fades the panel in, hooks the
 * button's click relay and subscribes to input-system-type changes, and Hide undoes each of these,
 * so the two are meant to be called in pairs. The equip button is visible only while the current
 * input system type is Touch.
 */
using CatQuest.Data;
using DG.Tweening;
using Gardaro.Localization;
using Sigtrap.Relays;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SelectedItemViewController : MonoBehaviour, IAnyInputSystemTypeListener
{
    [SerializeField] private TextMeshProUGUI levelText;
    [SerializeField] private TextMeshProUGUI itemNameText;
    [SerializeField] private StatIconText attackStatIconText;
    [SerializeField] private StatIconText magicStatIconText;
    [SerializeField] private StatIconText healthStatIconText;
    [SerializeField] private StatIconText defenseStatIconText;
    [SerializeField] private StatIconText passiveAbilityIconText;
    [SerializeField] private AnimatedButton equipButton;
    [SerializeField] private GameObject itemElementGroup;
    [SerializeField] private Image itemElementIcon;
    
    public Relay OnEquipButtonClick = new Relay();
    public int itemLevel;
    public string itemName;
    public int attack;
    public int magic;
    public int health;
    public int defense;
    public string itemPassiveDescription;
    public bool equipped;
    public EquipmentItemData itemData;
    public CanvasGroup canvasGroup;
    /// <summary>
    /// Cached in Awake, so Show and Hide must not run before Awake.
    /// </summary>
    private InputContext inputContext;

    private void Awake()
    {
        inputContext = Contexts.sharedInstance.input;
    }

    private void EquipButton_OnClick(PointerEventData eventData)
    {
        // Right and middle clicks are ignored.
        if (eventData.button == PointerEventData.InputButton.Left)
        {
            OnEquipButtonClick.Dispatch();
        }
    }

    public void SetPlayerId(int playerId)
    {
        equipButton.SetPlayerId(playerId);
    }

    public void Show(float t)
    {
        // The independent update lets the fade run on unscaled time, so it still plays while
        // Time.timeScale is 0.
        canvasGroup.DOFade(1f, t).SetUpdate(isIndependentUpdate: true);
        // Input is enabled at once, not after the fade, so the panel takes clicks while it is
        // still fading in.
        canvasGroup.interactable = canvasGroup.blocksRaycasts = true;
        
        equipButton.button.OnPointerClickAsRelay().AddListener(EquipButton_OnClick);

        inputContext.inputSystemTypeEntity.AddAnyInputSystemTypeListener(this);
        // Applies the current input type at once, so the button is shown or hidden correctly
        // without waiting for the next change.
        OnAnyInputSystemType(inputContext.inputSystemTypeEntity, inputContext.inputSystemType.value);
    }

    public void Hide(float t)
    {
        canvasGroup.DOFade(0f, t).SetUpdate(isIndependentUpdate: true);
        canvasGroup.interactable = canvasGroup.blocksRaycasts = false;

        equipButton.button.OnPointerClickAsRelay().RemoveListener(EquipButton_OnClick);

        inputContext.inputSystemTypeEntity.RemoveAnyInputSystemTypeListener(this);
    }
    
    /// <summary>
    /// Only stores the values; call UpdateView to display them.
    /// </summary>
    public void SetValues(int itemLevel, 
        string itemName,
        int attack, 
        int magic, 
        int health, 
        int defense,
        string itemPassiveDescription,
        EquipmentItemData itemData)
    {
        this.itemLevel = itemLevel;
        this.itemName = itemName;
        this.attack = attack;
        this.magic = magic;
        this.health = health;
        this.defense = defense;
        this.itemPassiveDescription = itemPassiveDescription;
        this.itemData = itemData;
    }

    public void SetEquipped(bool equipped)
    {
        this.equipped = equipped;
    }

    /// <summary>
    /// Reads itemData.partType, so SetValues must have supplied a non-null itemData.
    /// </summary>
    public void UpdateView()
    {
        levelText.text = itemLevel.ToString();
        itemNameText.SetTranslatedText(itemName);
        // A weapon's name takes its element's color; any other part uses the Physical color.
        itemNameText.color = itemData.partType == EquipmentPartType.Weapon ?
            UIUtils.GetTextColorForElement(itemData.elementalType) : 
            UIUtils.GetTextColorForElement(ElementalType.Physical);
        
        // A stat of 0 hides its icon, but the text is still written, so a hidden row keeps the
        // last value.
        attackStatIconText.gameObject.SetActive(attack != 0);
        attackStatIconText.SetText(attack.ToString(Constants.Strings.SignedValueStringFormat));
        
        magicStatIconText.gameObject.SetActive(magic != 0);
        magicStatIconText.SetText(magic.ToString(Constants.Strings.SignedValueStringFormat));
        
        healthStatIconText.gameObject.SetActive(health != 0);
        healthStatIconText.SetText(health.ToString(Constants.Strings.SignedValueStringFormat));
        
        defenseStatIconText.gameObject.SetActive(defense != 0);
        defenseStatIconText.SetText(defense.ToString(Constants.Strings.SignedValueStringFormat));
        
        // A null or empty description hides the passive row.
        passiveAbilityIconText.gameObject.SetActive(!string.IsNullOrEmpty(itemPassiveDescription));
        passiveAbilityIconText.SetText(itemPassiveDescription);
        passiveAbilityIconText.SetTextColor(SingletonScriptableObject<InventoryConfig>.Instance.textConfig.itemPassiveDescriptionColor);
        passiveAbilityIconText.IsRightToLeft = LocalizationHelper.IsRightToLeft;

        // An equipped item shows the unequip sprite, so the same button acts as a toggle.
        equipButton.image.sprite = equipped ? 
            SingletonScriptableObject<InventoryConfig>.Instance.unequipButtonSprite :
            SingletonScriptableObject<InventoryConfig>.Instance.equipButtonSprite;

        // The element group is shown only for weapons, but the icon is updated for every part.
        itemElementGroup.SetActive(itemData.partType == EquipmentPartType.Weapon);
        itemElementIcon.sprite = UIUtils.GetIconForElement(itemData.elementalType);
        itemElementIcon.SetNativeSize();
    }

    /// <summary>
    /// Any input type other than Touch hides the equip button.
    /// </summary>
    public void OnAnyInputSystemType(InputEntity entity, InputSystemType value)
    {
        equipButton.gameObject.SetActive(value == InputSystemType.Touch);
    }
}
