/*
 * Shows a row of page dots, highlighting the selected page and hiding dots beyond the active page
 * count. The whole row fades in or out as one group.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class PageManagerViewController : MonoBehaviour
{
    [SerializeField]
    private List<Image> pageImages;
    [SerializeField]
    private CanvasGroup canvasGroup;

    public Color defaultColor, selectedColor;

    /// <summary>
    /// Index of the dot last coloured as selected. It is reset to the default colour on the next
    /// accepted SelectPage.
    /// </summary>
    int previousIndex;

    int activePages;

    /// <summary>
    /// Must be called once, after constructions, to setup dependencies not handled yet.
    /// </summary>
    public void Init()
    {
        // The row starts invisible. SetPageIndicatorsVisible fades it in over half a second.
        canvasGroup.alpha = 0;
    }

    public void SelectPage(int index)
    {
        // An index below zero, or at or beyond the active count, leaves the highlight unchanged.
        if(index < 0 || index >= activePages)
        {
            return;
        }

        pageImages[previousIndex].color = defaultColor;
        pageImages[index].color = selectedColor;

        previousIndex = index;
    }

    public void SetNumberOfPages(int number)
    {
        // Accepts 0 up to pageImages.Count. Other values keep the previous count and dots.
        if(number < 0 || number > pageImages.Count)
        {
            return;
        }

        activePages = number;

        for(int i = 0; i < pageImages.Count; i++)
        {
            // Dots with an index below number stay active. For example, 3 shows dots 0 to 2 and
            // hides the rest.
            pageImages[i].gameObject.SetActive(i < number);
        }
    }

    public void SetPageIndicatorsVisible(bool on)
    {
        canvasGroup.DOKill();

        if (on)
        {
            canvasGroup.DOFade(1.0f, 0.5f).SetUpdate(isIndependentUpdate: true);
        }
        else
        {
            canvasGroup.DOFade(0.0f, 0.5f).SetUpdate(isIndependentUpdate: true);
        }
    }
}
