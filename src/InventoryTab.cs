/*
 * Handles one inventory tab: press and release scale its image, hover raises or lowers it, and a
 * left click dispatches OnTabSelect. SetSelected keeps a chosen tab raised, and isSelected stops
 * hover exit from lowering it.
 */
using DG.Tweening;
using Sigtrap.Relays;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class InventoryTab : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler
{
    #region Variables

    [SerializeField]
    private Button button;
    
    [SerializeField]
    private Image image;
    
    [SerializeField]
    private TMPro.TextMeshProUGUI textMesh;

    private bool isSelected;
    
    /// <summary>
    /// The tab passes itself, so one listener on several tabs can tell which was clicked.
    /// </summary>
    public Relay<InventoryTab> OnTabSelect = new Relay<InventoryTab>();

    #endregion

    #region Event Handlers

    public void OnPointerDown(PointerEventData eventData)
    {
        if(eventData.button == PointerEventData.InputButton.Left)
        {
            // SetUpdate(true) runs the tween on unscaled time, so it still plays when
            // Time.timeScale is zero.
            image.rectTransform.DOScale(0.9f, 0.1f).SetUpdate(true);
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if(eventData.button == PointerEventData.InputButton.Left)
        {
            image.rectTransform.DOScale(1, 0.1f).SetUpdate(true);
        }
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        // A selected tab is already raised, so hover leaves it alone, and exit must not lower it.
        if(!isSelected)
        {
            MoveTabImageUp();
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        if(!isSelected)
        {
            MoveTabImageDown();
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if(eventData.button == PointerEventData.InputButton.Left)
        {
            OnTabSelect.Dispatch(this);
        }
    }

    #endregion

    #region Public Methods

    public void SetSelected(bool selected)
    {
        if (selected)
        {
            MoveTabImageUp();
        }
        else
        {
            MoveTabImageDown();
        }

        // The flag is set after moving, so the image moves whether or not the state actually
        // changed.
        isSelected = selected;
    }

    #endregion

    #region Private Methods

    private void MoveTabImageUp()
    {
        image.rectTransform.DOAnchorPosY(0, 0.1f).SetUpdate(true);
    }

    private void MoveTabImageDown()
    {
        // Lowered tabs sit 15 anchor units below the raised position of 0.
        image.rectTransform.DOAnchorPosY(-15, 0.1f).SetUpdate(true);
    }

    #endregion
}
