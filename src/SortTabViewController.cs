/*
 * Row of sort buttons that reports a clicked button by its list index through OnSortTabClick, and
 * slides a highlight under the selected one. SetSortType stores the sort type cast to int, so
 * sortButtons must be in the enum's order, and UpdateView then applies it.
 */
using System.Collections.Generic;
using DG.Tweening;
using Sigtrap.Relays;
using UnityEngine;

public class SortTabViewController : InventorySubViewController
{
    public Relay<int> OnSortTabClick = new Relay<int>();

    [SerializeField] private List<SortButton> sortButtons;
    [SerializeField] private ButtonHint leftTabHint;
    [SerializeField] private ButtonHint rightTabHint;
    [SerializeField] private RectTransform selectionHighlightTransform;

    private int selectionIndex;
    private int nextIndex;

    private void Awake()
    {
        for (var i = 0; i < sortButtons.Count; i++)
        {
            var button = sortButtons[i];
            // The index is looked up at click time; button is a fresh local each pass, so every
            // lambda keeps its own button.
            button.OnSortButtonClick.AddListener(() => OnSortTabClick.Dispatch(sortButtons.IndexOf(button)));
        }
    }

    public void SetSortType(EquipmentSortType sortType)
    {
        selectionIndex = (int)sortType;
    }

    public void UpdateView()
    {
        for (var i = 0; i < sortButtons.Count; i++)
        {
            var sortButton = sortButtons[i];
            sortButton.SetSelected(i == selectionIndex);
            sortButton.UpdateView();

            // The highlight slides over 0.15 seconds to the selected button's anchored x position.
            if (i == selectionIndex)
            {
                var rectTransform = sortButton.transform as RectTransform;
                selectionHighlightTransform.DOAnchorPosX(rectTransform.anchoredPosition.x, 0.15f).SetUpdate(true);
            }
        }

        leftTabHint.UpdateView(-1);
        rightTabHint.UpdateView(-1);
    }
}
