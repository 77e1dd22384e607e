/*
 * Starts four directional arrow animations for the inventory minimap as the view is about to show
 * and stops them after it hides, while UpdateVisibleArrows switches each arrow's GameObject on or
 * off on its own.
 */
using UnityEngine;

public class InventoryMinimapArrows : InventorySubViewController
{
    #region Variables

    [SerializeField]
    private StaticAnimation leftArrow;
    
    [SerializeField]
    private StaticAnimation rightArrow;
    
    [SerializeField]
    private StaticAnimation upArrow;
    
    [SerializeField]
    private StaticAnimation downArrow;
    
    #endregion
    
    /// <summary>
    /// Runs through the base class's show hook, so the arrows are already animating when the view
    /// appears.
    /// </summary>
    protected override void OnBeforeShow()
    {
        leftArrow.StartAnimation();
        rightArrow.StartAnimation();
        upArrow.StartAnimation();
        downArrow.StartAnimation();
    }
    
    protected override void OnAfterHide()
    {
        leftArrow.EndAnimation();
        rightArrow.EndAnimation();
        upArrow.EndAnimation();
        downArrow.EndAnimation();
    }

    #region Public Methods

    /// <summary>
    /// Parameters come as up, down, left, right, unlike the left, right, up, down order of the
    /// fields, so callers must match by position carefully.
    /// </summary>
    public void UpdateVisibleArrows(bool showUp, bool showDown, bool showLeft, bool showRight) {
        leftArrow.gameObject.SetActive(showLeft);
        rightArrow.gameObject.SetActive(showRight);
        upArrow.gameObject.SetActive(showUp);
        downArrow.gameObject.SetActive(showDown);
    }

    #endregion
}
