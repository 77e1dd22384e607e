/*
 * A spell slot that shows a spell's icon or an empty-slot image and reports presses to one parent
 * callback. SetSelectable switches between a pulsing selectable state and a resting one. While the
 * slot is selectable, hover is not passed to the button animation, so it does not interfere with
 * the pulse. MaskOn tints the icon toward maskColor or back to white.
 */
using System;
using CatQuest;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class SpellDetailSlotWidget : MonoBehaviour
{
    [SerializeField]
    private Image icon;
    [SerializeField]
    private UIButtonViewController button;

    [SerializeField]
    private ButtonAnimation animation;

    // Mask Color
    public Color maskColor;

    public Sprite baseSlotImage;

    public SpellAttained spell { get; private set; }

    public int widgetIndex;

    public Image hintImage;

    public float selectableScale;

    public float defaultScale;

    public event Action<SpellDetailSlotWidget> parentPressedCallback;

    public bool isSelectable { get; private set; }

    private void Awake()
    {
        // The button callbacks are hooked in Awake, before any other method here runs on the
        // widget.
        button.AddButtonPressed(OnWidgetPresed);
        button.AddPointerEnterCallback(OnPointerEnter);
        button.AddPointerExitCallback(OnPointerExit);
    }

    public void SetSelectable(bool selectable)
    {
        this.isSelectable = selectable;

        if (selectable)
        {
            this.icon.transform.DOKill();
            // A loop count of -1 repeats without end, swinging the icon between its current scale
            // and selectableScale until a DOKill stops it.
            icon.transform.DOScale(selectableScale, 0.5f).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.InSine).SetUpdate(isIndependentUpdate: true);
            hintImage.DOFade(1.0f, 0.5f).SetUpdate(isIndependentUpdate: true);
            this.animation.isResponsive = false;
        }
        else
        {
            this.icon.transform.DOKill();
            // The endless pulse is killed above, then the icon scales back to defaultScale with an
            // ease-out curve.
            icon.transform.DOScale(this.defaultScale, 0.5f).SetEase(Ease.OutExpo).SetUpdate(isIndependentUpdate: true);
            hintImage.DOFade(0.0f, 0.5f).SetUpdate(isIndependentUpdate: true);
            this.animation.isResponsive = true;
        }
    }

    public void SetData(SpellAttained spell)
    {
        this.spell = spell;
        if (spell != null)
        {
            this.icon.sprite = spell.data.icon;
        }
        else
        {
            // A null spell shows the empty-slot image. Either sprite is then sized to its native
            // pixel size.
            this.icon.sprite = this.baseSlotImage;
        }
        this.icon.SetNativeSize();
    }

    public void SetPressedCallback(Action<SpellDetailSlotWidget> callback)
    {
        // Assigning replaces any callback set before, so only one parent receives presses.
        this.parentPressedCallback = callback;
    }

    public void OnWidgetPresed()
    {
        this.parentPressedCallback.Invoke(this);
    }

    /// <summary>
    /// Masks on the image. Adjusts in 'on'
    /// </summary>
    public void MaskOn(bool on, float duration)
    {
        icon.DOKill();

        if (on)
        {
            icon.DOColor(maskColor, duration).SetUpdate(isIndependentUpdate: true);
        }
        else
        {
            icon.DOColor(Color.white, duration).SetUpdate(isIndependentUpdate: true);
        }

    }

    public void Show(bool show)
    {
        this.gameObject.SetActive(show);
    }

    void OnPointerEnter()
    {
        // Hover is ignored while the slot is selectable, which keeps the button animation out of
        // the pulsing state.
        if(isSelectable)
        {
            return;
        }

        this.animation.PointerEnterCallback();
    }

    void OnPointerExit()
    {
        if (isSelectable)
        {
            return;
        }
        this.animation.PointerExitCallback();
    }
}
