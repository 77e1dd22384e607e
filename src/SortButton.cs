/*
 * A sort button that shows an icon chosen by index and dims itself when it is not selected. It
 * scales its image in response to pointer events and raises OnSortButtonClick on a left click.
 * Pointer listeners are attached in OnEnable and detached in OnDisable, so a disabled button
 * reacts to nothing. SetSelected only stores state; UpdateView, which SetSort also calls, applies
 * it.
 */
using DG.Tweening;
using DG.Tweening.Core;
using Sigtrap.Relays;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class SortButton : MonoBehaviour
{
    public Relay OnSortButtonClick = new Relay();
    
    [SerializeField] private Button button;
    [SerializeField] private Image icon;
    [SerializeField] private Sprite[] icons;
    [SerializeField] private AnimatedButton animatedButton;
    [SerializeField] private RectTransform buttonImageRectTransform;
    [SerializeField] private TextMeshProUGUI textRenderer;

    /// <summary>
    /// Read only by UpdateView.
    /// </summary>
    private bool isSelected;

    private void OnEnable()
    {
        button.OnPointerDownAsRelay().AddListener(OnPointerDown);
        button.OnPointerUpAsRelay().AddListener(OnPointerUp);
        button.OnPointerClickAsRelay().AddListener(OnPointerClick);
        button.OnPointerEnterAsRelay().AddListener(OnPointerEnter);
        button.OnPointerExitAsRelay().AddListener(OnPointerExit);
    }

    private void OnDisable()
    {
        button.OnPointerDownAsRelay().RemoveListener(OnPointerDown);
        button.OnPointerUpAsRelay().RemoveListener(OnPointerUp);
        button.OnPointerClickAsRelay().RemoveListener(OnPointerClick);
        button.OnPointerEnterAsRelay().RemoveListener(OnPointerEnter);
        button.OnPointerExitAsRelay().RemoveListener(OnPointerExit);
    }

    public void SetSort(int sortIndex)
    {
        // sortIndex must lie within icons, or the array access throws.
        icon.sprite = icons[sortIndex];
        icon.SetNativeSize();
        
        UpdateView();
    }

    public void SetSelected(bool selected)
    {
        isSelected = selected;
    }

    public void UpdateView()
    {
        // A selected button fades to full opacity, and an unselected one to 0.5. Both fades take
        // 0.15 seconds on unscaled time.
        if (isSelected)
        {
            icon.DOFade(1f, 0.15f).SetUpdate(true);
            textRenderer.DOFade(1f, 0.15f).SetUpdate(true);
        }
        else
        {
            icon.DOFade(0.5f, 0.15f).SetUpdate(true);
            textRenderer.DOFade(0.5f, 0.15f).SetUpdate(true);
        }

        // Only the selected button gets its AnimatedButton updates enabled.
        animatedButton.enableButtonUpdate = isSelected;
    }
    
    private void OnPointerEnter(PointerEventData eventData)
    {
        // Killing the running tween first stops a quick enter and exit from fighting over the
        // scale.
        buttonImageRectTransform.DOKill();
        buttonImageRectTransform.DOScale(1f, 0.1f).SetUpdate(isIndependentUpdate: true);
    }
    
    /// <summary>
    /// Leaving shrinks the image back to 0.9. Entering and releasing restore 1, and pressing also
    /// shrinks it to 0.9, so a press reads as a dip.
    /// </summary>
    private void OnPointerExit(PointerEventData eventData)
    {
        buttonImageRectTransform.DOKill();
        buttonImageRectTransform.DOScale(0.9f, 0.1f).SetUpdate(isIndependentUpdate: true);
    }

    private void OnPointerDown(PointerEventData eventData)
    {
        buttonImageRectTransform.DOKill();
        buttonImageRectTransform.DOScale(0.9f, 0.1f).SetUpdate(isIndependentUpdate: true);
    }
    
    private void OnPointerUp(PointerEventData eventData)
    {
        buttonImageRectTransform.DOKill();
        buttonImageRectTransform.DOScale(1f, 0.1f).SetUpdate(isIndependentUpdate: true);
    }
    
    private void OnPointerClick(PointerEventData eventData)
    {
        // Only a left click dispatches.
        if (eventData.button == PointerEventData.InputButton.Left)
        {
            OnSortButtonClick.Dispatch();
        }
    }
}
