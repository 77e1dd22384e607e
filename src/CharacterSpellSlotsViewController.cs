/*
 * Turns clicks and hovers on a row of spell slots into slot indices sent to listeners, and pushes
 * cached sprites, an active flag and equip mode down to each slot. OnBeforeShow subscribes to
 * every slot's events and OnAfterHide unsubscribes, so the index relays fire only between those
 * calls. SetValue only fills the sprite cache; UpdateView then tweens the half circle and scale
 * and copies the cache into the slots.
 */
using System;
using DG.Tweening;
using Sigtrap.Relays;
using UnityEngine;

public class CharacterSpellSlotsViewController : InventorySubViewController
{
    public bool isActive;
    public UnityEngine.UI.Image halfCircle;

    public Relay<int> OnSpellSlotClick = new Relay<int>();
    public Relay<int> OnSpellSlotEnter = new Relay<int>();

    [SerializeField]
    private SpellSlot[] slots;
    /// <summary>
    /// Sprite cache indexed like slots; UpdateView and SetEquipMode walk indices 0 to 3, so both
    /// arrays need at least four entries.
    /// </summary>
    public Sprite[] sprites = new Sprite[4];

    private bool isInSpellEquipMode;

    protected override void OnBeforeShow()
    {
        foreach (var slot in slots)
        {
            slot.OnSlotClick.AddListener(slots_OnSlotClick);
            slot.OnSlotEnter.AddListener(slots_OnSlotEnter);
        }
    }

    protected override void OnAfterHide()
    {
        foreach (var slot in slots)
        {
            slot.OnSlotClick.RemoveListener(slots_OnSlotClick);
            slot.OnSlotEnter.RemoveListener(slots_OnSlotEnter);
        }
    }

    void slots_OnSlotClick(SpellSlot slot)
    {
        // The index is the slot's position in the serialized array, so reordering slots in the
        // inspector changes the numbers listeners get.
        var index = Array.IndexOf(slots, slot);
        OnSpellSlotClick.Dispatch(index);
    }

    void slots_OnSlotEnter(SpellSlot slot)
    {
        // While equip mode is on, hovers are not forwarded, so listeners see no enter events from
        // slots.
        if (!isInSpellEquipMode)
        {
            var index = Array.IndexOf(slots, slot);
            OnSpellSlotEnter.Dispatch(index);
        }
    }

    public void SetValue(int index, Sprite sprite)
    {
        sprites[index] = sprite;
    }

    public void SetEquipMode(bool equipMode)
    {
        isInSpellEquipMode = equipMode;
        for (int i = 0; i < 4; i++)
        {
            slots[i].SetEquipMode(isInSpellEquipMode);
        }
    }

    public Vector3 GetSlotPosition(int index)
    {
        // An index outside 0 to 3 returns Vector3.zero instead of throwing; for example, index 4
        // gives the origin.
        if (index < 0 || index > 3)
        {
            return Vector3.zero;
        }
        return slots[index].transform.position;
    }

    public void UpdateView()
    {
        // Inactive shows as grey and 80% scale, tweened on unscaled time so it still animates when
        // the game's time scale is zero.
        Color color = isActive ? Color.white : Color.grey;
        halfCircle.DOColor(color, SingletonScriptableObject<InventoryConfig>.Instance.activeTransitionTime).SetUpdate(true);
        float scale = isActive ? 1f : ((float)0.8);
        this.transform.DOScale(scale, SingletonScriptableObject<InventoryConfig>.Instance.activeTransitionTime).SetUpdate(true);

        for (int i = 0; i < 4; i++)
        {
            var slot = slots[i];
            slot.isActive = this.isActive;
            slot.SetValue(sprites[i]);
            slot.UpdateView();
        }
    }
}
