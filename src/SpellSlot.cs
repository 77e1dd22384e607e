/*
 * One spell slot that scales up on hover and reports clicks and hovers through relays. UpdateView
 * recolors and animates the slot from the isActive and isInSpellEquipMode flags. In equip mode it
 * shows the button hint and plays the EquipMode animator state. Outside equip mode the animator is
 * disabled and the glow is made fully transparent.
 */
using DG.Tweening;
using Sigtrap.Relays;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SpellSlot : MonoBehaviour
{
    /// <summary>
    /// Passes the slot itself, so one listener can tell the slots apart.
    /// </summary>
    public Relay<SpellSlot> OnSlotClick = new Relay<SpellSlot>();
    public Relay<SpellSlot> OnSlotEnter = new Relay<SpellSlot>();

    [SerializeField] private Button button;
    [SerializeField] private Image knob;
    [SerializeField] private Image slot;
    [SerializeField] private ButtonHint buttonHint;
    [SerializeField] private Image glow;
    [SerializeField] private Animator animatorRoot;

    public bool isActive;
    public bool isInSpellEquipMode;

    /// <summary>
    /// The state hash is computed once per instance instead of on every Play.
    /// </summary>
    private int equipModeHash = Animator.StringToHash("EquipMode");

    private void Awake()
    {
        // Starts with the animator off and the glow hidden, so nothing animates before equip mode.
        animatorRoot.enabled = false;
        glow.SetAlpha(0);
    }

    private void OnEnable()
    {
        button.OnPointerClickAsRelay().AddListener(SpellSlot_OnSlotClick);
        button.OnPointerEnterAsRelay().AddListener(SpellSlot_OnPointerEnter);
        button.OnPointerExitAsRelay().AddListener(SpellSlot_OnPointerExit);
    }

    private void OnDisable()
    {
        button.OnPointerClickAsRelay().RemoveListener(SpellSlot_OnSlotClick);
        button.OnPointerEnterAsRelay().RemoveListener(SpellSlot_OnPointerEnter);
        button.OnPointerExitAsRelay().RemoveListener(SpellSlot_OnPointerExit);
    }
    
    private void SpellSlot_OnSlotClick(PointerEventData eventData)
    {
        // Only a left click dispatches.
        if (eventData.button == PointerEventData.InputButton.Left)
        {
            OnSlotClick.Dispatch(this);
        }
    }

    private void SpellSlot_OnPointerEnter(PointerEventData eventData)
    {
        transform.DOKill();
        transform.DOScale(1.2f, 0.2f).SetUpdate(isIndependentUpdate: true);
        // The relay fires after the scale-up starts; exiting only shrinks the slot and has no
        // relay.
        OnSlotEnter.Dispatch(this);
    }

    private void SpellSlot_OnPointerExit(PointerEventData eventData)
    {
        transform.DOKill();
        transform.DOScale(1f, 0.2f).SetUpdate(isIndependentUpdate: true);
    }

    public void SetValue(Sprite sprite)
    {
        slot.sprite = sprite;
        // A null sprite hides the slot image.
        slot.enabled = sprite != null;
    }

    /// <summary>
    /// Stores the mode only; UpdateView applies it.
    /// </summary>
    public void SetEquipMode(bool equipMode)
    {
        isInSpellEquipMode = equipMode;
    }

    public void UpdateView()
    {
        // Kills running color tweens so an older one cannot overwrite the new color.
        knob.DOKill();
        slot.DOKill();

        var color = isActive ?
            SingletonScriptableObject<InventoryConfig>.Instance.activeCharacterColor :
            SingletonScriptableObject<InventoryConfig>.Instance.inactiveCharacterColor;
        
        knob.color = slot.color = color;
        
        knob.DOColor(color, SingletonScriptableObject<InventoryConfig>.Instance.activeTransitionTime).SetUpdate(isIndependentUpdate: true);
        slot.DOColor(color, SingletonScriptableObject<InventoryConfig>.Instance.activeTransitionTime).SetUpdate(isIndependentUpdate: true);

        if (isInSpellEquipMode)
        {
            buttonHint.Show();
        }
        else
        {
            buttonHint.Hide();
        }

        // The animator runs only in equip mode.
        animatorRoot.enabled = isInSpellEquipMode;
        
        if (isInSpellEquipMode)
        {
            animatorRoot.Play(equipModeHash);
        }
        else
        {
            // When equip mode ends, the glow's alpha is reset to 0 explicitly.
            glow.SetAlpha(0f);
        }
    }
}
