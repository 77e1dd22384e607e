/*
 * Keeps a row of page indicators in step with a current page and a page count. SetValues stores
 * the index and derives the count as maxPageIndex + 1. UpdateView then adds missing indicators,
 * hides extras and gives the selected sprite to the indicator at pageIndex.
 */
using UnityEngine;
using UnityEngine.UI;

public class PagerViewController : MonoBehaviour
{
    #region Public Vars
    [SerializeField] RectTransform pageIndicatorContainer;
    [SerializeField] GameObject pageIndicatorPrefab;
    [Range(0, 29)] public int pageIndex;
    [Range(0, 29)] public int maxPageIndex;
    public CanvasGroup canvasGroup;
    #endregion

    #region Internal Vars
    /// <summary>
    /// This stays 0 until SetValues runs. Until then UpdateView creates nothing and hides every
    /// existing indicator.
    /// </summary>
    int numberOfPages;
    #endregion
    #region Public Methods
    #region Mutators
    public void SetValues(int pageIndex, int maxPageIndex)
    {
        this.pageIndex = pageIndex;
        this.maxPageIndex = maxPageIndex;
        numberOfPages = maxPageIndex + 1;
    }
    #endregion
    #endregion

    #region Public Methods
    public void UpdateView()
    {   
        // Creates the necessary amount of page indicators
        for(int i = numberOfPages - pageIndicatorContainer.childCount; i > 0; i--) {
            Instantiate(pageIndicatorPrefab, pageIndicatorContainer);
        }

        // Update state of each page indicator
        for(int i = 0; i < pageIndicatorContainer.childCount; i++) {
            Transform indicator = pageIndicatorContainer.GetChild(i);
            // Whether this indicator should be active
            bool active = i < numberOfPages;
            // Whether this indicator is the selected one
            bool selected = i == pageIndex;
            
            indicator.gameObject.SetActive(active);
            indicator
                .GetComponent<Image>()
                .sprite = selected ?
                    SingletonScriptableObject<InventoryConfig>.Instance.pageIndicator.selectedSprite :
                    SingletonScriptableObject<InventoryConfig>.Instance.pageIndicator.normalSprite;
        }
    }

    #endregion
}
