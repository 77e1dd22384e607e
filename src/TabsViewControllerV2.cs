/*
 * Tracks one selected tab, mapped to InventoryTabType by its index in tabs. It dispatches
 * OnTabSelect after every change, whether a tab is clicked, cycled, or set directly.
 */
using System.Collections.Generic;
using Sigtrap.Relays;
using UnityEngine;

public class TabsViewControllerV2 : MonoBehaviour
{
    public Relay<InventoryTabType> OnTabSelect = new Relay<InventoryTabType>();
    public InventoryTabType tabType;
    
    [SerializeField] private List<InventoryTab> tabs;

    private void Awake()
    {
        foreach (var tab in tabs)
        {
            tab.OnTabSelect.AddListener(Tab_OnTabSelect);
        }
    }

    private void Tab_OnTabSelect(InventoryTab tab)
    {
        // The enum value is the tab's position in the list.
        tabType = (InventoryTabType)tabs.IndexOf(tab);
        UpdateView();
    }

    private void UpdateView()
    {
        var selectionIndex = (int)tabType;
        for (int i = 0; i < tabs.Count; i++)
        {
            // Every tab is refreshed, so exactly the one matching tabType is selected.
            tabs[i].SetSelected(i == selectionIndex);
        }
        
        OnTabSelect.Dispatch(tabType);
    }

    public void SelectNextTab()
    {
        var index = (int)tabType;
        // Wraps forward: with 3 tabs, index 2 goes to 0.
        index = (index + 1) % tabs.Count;
        tabType = (InventoryTabType) index;
        
        UpdateView();
    }

    public void SelectPreviousTab()
    {
        var index = (int)tabType;
        // Adding Count keeps the result non-negative, since C# % keeps the sign: with 3 tabs,
        // index 0 goes to 2.
        index = (index - 1 + tabs.Count) % tabs.Count;
        tabType = (InventoryTabType) index;
        
        UpdateView();
    }

    public void SetTabType(InventoryTabType tabType)
    {
        this.tabType = tabType;
        UpdateView();
    }
}
