/*
 * Shows the details of one selected spell in a fading panel and raises OnEquipButtonClick when the
 * equip button is clicked. As with the item panel, SetValues and SetEquipped only store data, and
 * UpdateView draws it. Show fades in, hooks the click relay and subscribes to input-type changes,
 * while Hide reverses all three. The equip button is visible only for Touch input.
 */
using DG.Tweening;
using Gardaro.Localization;
using Sigtrap.Relays;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Serialization;

public class SelectedSpellViewController : MonoBehaviour, IAnyInputSystemTypeListener
{
    [SerializeField] private TextMeshProUGUI spellLevelText;
    [SerializeField] private TextMeshProUGUI spellNameText;
    [SerializeField] [FormerlySerializedAs("damageIconText")] private StatIconText effectIconText;
    [SerializeField] private StatIconText spellEffectDescriptionIconText;
    [SerializeField] private AnimatedButton equipButton;
    [SerializeField] private TextMeshProUGUI manaCostText;
    
    public Relay OnEquipButtonClick = new Relay();
    
    public int spellLevel;
    public string spellName;
    public string effectValueString;
    public Sprite effectIcon;
    public Color effectTextColor;
    public string spellEffectDescription;
    public bool equipped;
    public int manaCost;
    public CanvasGroup canvasGroup;
    /// <summary>
    /// Set in Awake and used by Show and Hide.
    /// </summary>
    private InputContext inputContext;

    private void Awake()
    {
        inputContext = Contexts.sharedInstance.input;
    }

    /// <summary>
    /// Unlike the item panel, this does not check which pointer button was pressed, so any button
    /// dispatches.
    /// </summary>
    private void EquipButton_OnClick(PointerEventData pointerEventData)
    {
        OnEquipButtonClick.Dispatch();
    }

    public void SetPlayerId(int playerId)
    {
        equipButton.SetPlayerId(playerId);
    }

    public void Show(float t)
    {
        // Unscaled time keeps the fade running while the game is paused.
        canvasGroup.DOFade(1f, t).SetUpdate(isIndependentUpdate: true);
        canvasGroup.interactable = canvasGroup.blocksRaycasts = true;

        equipButton.button.OnPointerClickAsRelay().AddListener(EquipButton_OnClick);
        
        inputContext.inputSystemTypeEntity.AddAnyInputSystemTypeListener(this);
        // Applies the current input type immediately instead of waiting for a change.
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
    /// Stores the values only; UpdateView must follow.
    /// </summary>
    public void SetValues(
        int spellLevel, 
        string spellName, 
        string effectValueString, 
        Sprite effectIcon, 
        Color effectTextColor,
        string spellEffectDescription,
        int manaCost)
    {
        this.spellLevel = spellLevel;
        this.spellName = spellName;
        this.effectValueString = effectValueString;
        this.effectIcon = effectIcon;
        this.effectTextColor = effectTextColor;
        this.spellEffectDescription = spellEffectDescription;
        this.manaCost = manaCost;
    }

    public void SetEquipped(bool equipped)
    {
        this.equipped = equipped;
    }
    
    public void UpdateView()
    {
        spellLevelText.text = spellLevel.ToString();
        spellNameText.SetTranslatedText(spellName);
        
        // An empty effect string hides the effect row, though its text, icon and color are still
        // set.
        effectIconText.gameObject.SetActive(!string.IsNullOrEmpty(effectValueString));
        effectIconText.SetText(effectValueString);
        effectIconText.SetIcon(effectIcon);
        effectIconText.SetTextColor(effectTextColor);
        
        spellEffectDescriptionIconText.gameObject.SetActive(!string.IsNullOrEmpty(spellEffectDescription));
        spellEffectDescriptionIconText.SetText(spellEffectDescription);
        // The description uses the same color as the effect value.
        spellEffectDescriptionIconText.SetTextColor(effectTextColor);
        // Follows the current localization's text direction.
        spellEffectDescriptionIconText.IsRightToLeft = LocalizationHelper.IsRightToLeft;
        
        // An equipped spell shows the unequip sprite.
        equipButton.image.sprite = equipped ? 
            SingletonScriptableObject<InventoryConfig>.Instance.unequipButtonSprite :
            SingletonScriptableObject<InventoryConfig>.Instance.equipButtonSprite;

        // For example, a manaCost of 12 is shown as "12 mp".
        manaCostText.text = $"{manaCost} mp";
    }

    public void OnAnyInputSystemType(InputEntity entity, InputSystemType value)
    {
        // Touch shows the equip button; any other input type hides it.
        equipButton.gameObject.SetActive(value == InputSystemType.Touch);
    }
}
