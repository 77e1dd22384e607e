/*
 * Shows a paged grid of 12 cells, four per row, listing either attained spells or equipment, with
 * one selection cursor per player; each cursor drives that player's detail view. Initialize takes
 * the two detail views, Activate and Deactivate add and remove the event listeners, and SetTabType
 * resets the page and cursors and rebuilds the grid. UpdateGridView rebuilds the sorted list for
 * the current tab and fills the cells. That list, together with pageIndex and the two
 * page-relative selection indices, is the state that HandleInput, the cell handlers and the view
 * updates all read. A cursor is turned into a list position as pageIndex * 12 + cell index.
 */
using System.Collections.Generic;
using CatQuest.Data;
using CatQuest.Ids;
using DG.Tweening;
using Entitas;
using Rewired;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UpgradeGridViewController : MonoBehaviour
{
    public CanvasGroup canvasGroup;

    /// <summary>
    /// Cells in row-major order, four per row, as the Up/Down (±4) and Left/Right (% 4) navigation
    /// assumes. The populate methods write to cells 0 to 11, so the array needs at least 12
    /// entries.
    /// </summary>
    [SerializeField]
    GridCellViewController[] gridCellViewControllers;

    [SerializeField]
    Button prevPageArrow;

    [SerializeField]
    Button nextPageArrow;

    [SerializeField]
    PagerViewController pagerViewController;

    [SerializeField]
    SortTabViewController sortTabViewController;

	[SerializeField]
	ButtonHint[] buttonHints;

    /// <summary>
    /// Cell index within the current page, not a list index; GetListIndex converts it. Both cursors
    /// share pageIndex.
    /// </summary>
    int p1SelectionIndex;

    int p2SelectionIndex;

    int pageIndex;

    /// <summary>
    /// Set by the populate methods. With an empty list, (0 - 1) / 12 truncates to 0, so there is
    /// always at least page 0.
    /// </summary>
    int maxPageIndex;

    TabType tabType;

    UpgradeDetailViewController p1DetailViewController;

    UpgradeDetailViewController p2DetailViewController;

    UpgradeDetailViewController detailViewInControl;

    EquipmentSortType equipmentSortType = EquipmentSortType.Body;

    /// <summary>
    /// Rebuilt on every equipment populate. UpdateCharacterView and IsValidSelectionIndex index
    /// into it, so it must match what the grid currently shows.
    /// </summary>
    List<Equipment> sortedEquipments = new List<Equipment>();

    /// <summary>
    /// A single comparer instance whose sort key is changed in place by SetSortType, before each
    /// Sort call.
    /// </summary>
    EquipmentComparerV2 equipmentComparer = new EquipmentComparerV2(EquipmentSortType.Body);

    List<SpellAttained> sortedSpells = new List<SpellAttained>();

    SpellComparer spellComparer = new SpellComparer();

    /// <summary>
    /// Must run before Activate, because Activate and Deactivate dereference both detail views.
    /// Calling Deactivate here removes any listeners, so subscription starts from Activate.
    /// </summary>
    public void Initialize(
        UpgradeDetailViewController p1DetailViewController,
        UpgradeDetailViewController p2DetailViewController)
    {
        this.p1DetailViewController = p1DetailViewController;
        this.p2DetailViewController = p2DetailViewController;

        p1DetailViewController.playerID = 0;
        p2DetailViewController.playerID = 1;

        Deactivate();
    }

    /// <summary>
    /// UnityEvent.AddListener does not remove duplicates, so each Activate should be paired with a
    /// Deactivate; otherwise handlers fire more than once.
    /// </summary>
    public void Activate()
    {
        foreach (var cell in gridCellViewControllers)
        {
            cell.OnCellEnter.AddListener(OnCellEnter);
            cell.OnCellExit.AddListener(OnCellExit);
            cell.OnCellClick.AddListener(OnCellClick);
        }

        sortTabViewController.OnSortTabClick.AddListener(OnSortTabClick);

        // The page arrows feed into HandleInput as player 0 page changes; see the click handlers
        // below.
        prevPageArrow.OnPointerClickAsRelay().AddListener(prevPageArrow_OnPointerClick);
        nextPageArrow.OnPointerClickAsRelay().AddListener(nextPageArrow_OnPointerClick);

        p1DetailViewController.OnUpgradeFail.AddListener(OnP1UpgradeFail);
        p2DetailViewController.OnUpgradeFail.AddListener(OnP2UpgradeFail);
    }

    public void Deactivate()
    {
        foreach (var cell in gridCellViewControllers)
        {
            cell.OnCellEnter.RemoveListener(OnCellEnter);
            cell.OnCellExit.RemoveListener(OnCellExit);
            cell.OnCellClick.RemoveListener(OnCellClick);
        }

        sortTabViewController.OnSortTabClick.RemoveListener(OnSortTabClick);

        prevPageArrow.OnPointerClickAsRelay().RemoveListener(prevPageArrow_OnPointerClick);
        nextPageArrow.OnPointerClickAsRelay().RemoveListener(nextPageArrow_OnPointerClick);

        p1DetailViewController.OnUpgradeFail.RemoveListener(OnP1UpgradeFail);
        p2DetailViewController.OnUpgradeFail.RemoveListener(OnP2UpgradeFail);
    }

    /// <summary>
    /// Puts the cursors back on the default cell of page 0. It sets the sort key for the new tab
    /// before UpdateGridView so the list is sorted by the right key when it is rebuilt.
    /// </summary>
    public void SetTabType(TabType tabType)
    {
        this.tabType = tabType;
        pageIndex = 0;
        p1SelectionIndex = p2SelectionIndex = GetDefaultSelectionIndex();
        UpdateSortDisplay();
        UpdateSelectionIndex();
        UpdateGridView();
    }

    #region Cell Event Handlers

    /// <summary>
    /// Hover only moves a cursor when the input system type is Console. It moves player 1's cursor
    /// when keyboard and mouse belong to player 0, and player 2's cursor otherwise.
    /// </summary>
    void OnCellEnter(GridCellViewController cell)
    {
        if (Contexts.sharedInstance.input.inputSystemType.value == InputSystemType.Console)
        {
            if (ScriptingUtils.IsKBMAssignedToPlayer(0))
            {
                SelectCell(System.Array.IndexOf(gridCellViewControllers, cell), ref p1SelectionIndex);
            }
            else
            {
                SelectCell(System.Array.IndexOf(gridCellViewControllers, cell), ref p2SelectionIndex);
            }
        }
    }

    void OnCellExit(GridCellViewController cell)
    {

    }

    /// <summary>
    /// Always moves the keyboard/mouse player's cursor to the clicked cell. Only under the Console
    /// input type does it also submit as that player.
    /// </summary>
    void OnCellClick(GridCellViewController cell)
    {
        var playerID = 0;
        if (ScriptingUtils.IsKBMAssignedToPlayer(0))
        {
            SelectCell(System.Array.IndexOf(gridCellViewControllers, cell), ref p1SelectionIndex);
            playerID = 0;
        }
        else
        {
            SelectCell(System.Array.IndexOf(gridCellViewControllers, cell), ref p2SelectionIndex);
            playerID = 1;
        }

        if (Contexts.sharedInstance.input.inputSystemType.value == InputSystemType.Console)
        {
            Submit(playerID);
        }
    }

    /// <summary>
    /// The ref parameter lets one body update either player's field. In one-player mode, player 2's
    /// cursor mirrors the new index so the two stay equal. UpdateSelectionView may call back into
    /// SelectCell through UpdateSelectionIndex, but only to snap an invalid cursor to cell 0, and 0
    /// then equals the default, so the recursion stops.
    /// </summary>
    void SelectCell(int newIndex, ref int selectionIndex)
    {
        var oldSelectionIndex = selectionIndex;
        selectionIndex = newIndex;

        if (!Contexts.sharedInstance.gameState.IsTwoPlayerMode())
        {
            p2SelectionIndex = newIndex;
        }

        Contexts.sharedInstance
            .audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.selectionChangedSFX);

        // The detail views are refreshed first, then the old and new cells are redrawn so the
        // highlight moves.
        UpdateSelectionView();
        UpdateSelectedCellView(oldSelectionIndex);
        UpdateSelectedCellView(newIndex);
    }

    #endregion

    /// <summary>
    /// Moves a cursor that points past the end of the list to the default cell. Example: 30 items
    /// on page 2 fill list 24 to 29, i.e. cells 0 to 5; a cursor on cell 9 maps to 33 ≥ 30, so it
    /// becomes 0.
    /// </summary>
    void UpdateSelectionIndex()
    {
        var p1NewSelectionIndex = IsValidSelectionIndex(p1SelectionIndex)
            ? p1SelectionIndex : GetDefaultSelectionIndex();

        if (p1NewSelectionIndex != p1SelectionIndex)
        {
            SelectCell(p1NewSelectionIndex, ref p1SelectionIndex);
        }

        var p2NewSelectionIndex =
            IsValidSelectionIndex(p2SelectionIndex) ? p2SelectionIndex : GetDefaultSelectionIndex();

        if (p2NewSelectionIndex != p2SelectionIndex)
        {
            SelectCell(p2NewSelectionIndex, ref p2SelectionIndex);
        }
    }

    #region Update Views

    /// <summary>
    /// ClearGrid resets every cell, so cells left over from a fuller page show nothing.
    /// PopulateGrid must come before the selection and pager updates, because it rebuilds the list
    /// and maxPageIndex that they read.
    /// </summary>
    void UpdateGridView()
    {
        ClearGrid();
        PopulateGrid();
        UpdateSelectionView();
        UpdateSortTabView();
    }

    void UpdateSelectionView()
    {
        UpdateSelectionIndex();
        UpdatePagerView();
        UpdateCharacterView();
        buttonHints_UpdateView();
    }

    /// <summary>
    /// Each tab starts on its own default key: Melee for weapons, Body for everything else.
    /// </summary>
    void UpdateSortDisplay()
    {
        if (tabType == TabType.Weapon)
        {
            equipmentSortType = EquipmentSortType.Melee;
        }
        else
        {
            equipmentSortType = EquipmentSortType.Body;
        }

        equipmentComparer.SetSortType(equipmentSortType);
    }

    void ClearGrid()
    {
        for (var i = 0; i < gridCellViewControllers.Length; i++)
        {
            gridCellViewControllers[i].Reset();
        }
    }

    void PopulateGrid()
    {
        if (tabType == TabType.Spell)
        {
            PopulateGridWithSpells();
        }
        else
        {
            PopulateGridWithEquipments();
        }
    }

    /// <summary>
    /// The Weapon tab keeps only weapon parts. Any other non-spell tab keeps every part that is not
    /// a weapon.
    /// </summary>
    void PopulateGridWithEquipments()
    {
        sortedEquipments.Clear();
        sortedEquipments.AddRange(Contexts.sharedInstance.gameState.equipmentList.value);

        if (tabType == TabType.Weapon)
        {
            sortedEquipments.RemoveAll(e => e.itemData.partType != EquipmentPartType.Weapon);
        }
        else
        {
            sortedEquipments.RemoveAll(e => e.itemData.partType == EquipmentPartType.Weapon);
        }

        sortedEquipments.Sort(equipmentComparer);

        const int PAGE_SIZE = 12;

        var listStartIndex = pageIndex * PAGE_SIZE;
        // Example: 30 items on page 2 gives start 24 and end min(36, 30) = 30, so only cells 0 to
        // 5 are filled.
        var listEndIndex = Mathf.Min(listStartIndex + PAGE_SIZE, sortedEquipments.Count);

        for (var i = listStartIndex; i < listEndIndex; i++)
        {
            var item = sortedEquipments[i];
            var cellIndex = i - listStartIndex;
            UpdateCellView(
                gridCellViewControllers[cellIndex],
                cellIndex,
                item.itemData.icon,
                Contexts.sharedInstance.gameState.GetEquipmentOwner(item),
                item.itemData.tier,
                item.itemData.isLongWeapon);
        }

        // Example: 30 items give 29 / 12 = 2, so pages 0 to 2.
        maxPageIndex = (sortedEquipments.Count - 1) / PAGE_SIZE;
    }

    /// <summary>
    /// Lists every attained spell unfiltered. Every spell cell is given the Common tier.
    /// </summary>
    void PopulateGridWithSpells()
    {
        sortedSpells.Clear();
        sortedSpells.AddRange(Contexts.sharedInstance.gameState.spellsAttainedList.value);
        sortedSpells.Sort(spellComparer);

        const int PAGE_SIZE = 12;

        var listStartIndex = pageIndex * PAGE_SIZE;
        var listEndIndex = Mathf.Min(listStartIndex + PAGE_SIZE, sortedSpells.Count);

        for (var i = listStartIndex; i < listEndIndex; i++)
        {
            var item = sortedSpells[i];
            var cellIndex = i - listStartIndex;
            UpdateCellView(
                gridCellViewControllers[cellIndex],
                cellIndex,
                item.data.icon,
                Contexts.sharedInstance.gameState.GetSpellOwner(item),
                ItemTier.Common);
        }

        maxPageIndex = (sortedSpells.Count - 1) / PAGE_SIZE;
    }

    /// <summary>
    /// The highlight flags compare against page-relative cursors, so they depend on pageIndex
    /// having already been set for the page being drawn.
    /// </summary>
    void UpdateCellView(
        GridCellViewController cellViewController,
        int cellIndex,
        Sprite sprite,
        Owner owner,
        ItemTier itemTier,
        bool useNativeSize = false)
    {
        cellViewController.SetItemImage(sprite, useNativeSize);
        cellViewController.isTwoPlayerMode = Contexts.sharedInstance.gameState.IsTwoPlayerMode();

        cellViewController.SetValues(
            p1SelectionIndex == cellIndex,
            p2SelectionIndex == cellIndex,
            owner,
            itemTier);

        cellViewController.UpdateView();
    }

    void UpdatePagerView()
    {
        // Each arrow is hidden at its end of the range, e.g. on page 0 only the next arrow can
        // show.
        prevPageArrow.gameObject.SetActive((pageIndex > 0));
        nextPageArrow.gameObject.SetActive((pageIndex < maxPageIndex));
        pagerViewController.SetValues(pageIndex, maxPageIndex);
        pagerViewController.UpdateView();
    }

    /// <summary>
    /// Each detail view is given exactly one of a spell or an item, with the other cleared. It gets
    /// null when its cursor is on an empty cell.
    /// </summary>
    void UpdateCharacterView()
    {
        if (tabType == TabType.Spell)
        {
            p1DetailViewController.SetSelectedItem(null);
            p2DetailViewController.SetSelectedItem(null);

            p1DetailViewController.SetSelectedSpell(
                IsValidSelectionIndex(p1SelectionIndex)
                ? sortedSpells[GetListIndex(p1SelectionIndex)] : null);

            p2DetailViewController.SetSelectedSpell(
                IsValidSelectionIndex(p2SelectionIndex)
                ? sortedSpells[GetListIndex(p2SelectionIndex)] : null);

            p1DetailViewController.UpdateView();
            p2DetailViewController.UpdateView();
        }
        else
        {
            p1DetailViewController.SetSelectedItem(
                IsValidSelectionIndex(p1SelectionIndex)
                ? sortedEquipments[GetListIndex(p1SelectionIndex)] : null);

            p2DetailViewController.SetSelectedItem(
                IsValidSelectionIndex(p2SelectionIndex)
                ? sortedEquipments[GetListIndex(p2SelectionIndex)] : null);

            p1DetailViewController.SetSelectedSpell(null);
            p2DetailViewController.SetSelectedSpell(null);

            p1DetailViewController.UpdateView();
            p2DetailViewController.UpdateView();
        }
    }

    /// <summary>
    /// Returns whether the action was used. The acting player's detail view gets the action first.
    /// While either detail view shows a message, every action is swallowed so the grid does not
    /// move behind it. Navigation works on a local copy of the cursor, which is committed at the
    /// end.
    /// </summary>
    public bool HandleInput(int playerID, UIInputActions action)
    {
        var isHandled = false;

        if (!p1DetailViewController.isMessageShowing && !p2DetailViewController.isMessageShowing)
        {
            isHandled = GetDetailViewController(playerID).HandleInput(action);
            if (isHandled)
            {
                return true;
            }
        }
        else
        {
            return true;
        }

        var isP1 = playerID == 0;
        var selectionIndex = isP1 ? p1SelectionIndex : p2SelectionIndex;
        var currentPageIndex = pageIndex;

        isHandled = true;
        switch (action)
        {
            // Top-row cells 0 to 3 stay put. Example: 6 becomes 2.
            case UIInputActions.Up:
                {
                    if (selectionIndex > 3)
                    {
                        selectionIndex -= 4;
                    }
                }
                break;

            case UIInputActions.Down:
                {
                    // Cells below 8 are not in the bottom row, and the target cell must hold an
                    // item. Example with 10 items: 5 moves to 9, but 6 would map to 10, so it
                    // stays.
                    if (selectionIndex < 8 && IsValidSelectionIndex(selectionIndex + 4))
                    {
                        selectionIndex += 4;
                    }
                }
                break;

            case UIInputActions.Left:
                {
                    // From the left column, move to the previous page and land in the same row's
                    // right column (4 becomes 7). Every earlier page is full, so that cell exists.
                    // On page 0 nothing happens.
                    if (selectionIndex % 4 == 0)
                    {
                        currentPageIndex = Mathf.Max(currentPageIndex - 1, 0);
                        if (pageIndex != currentPageIndex)
                        {
                            pageIndex = currentPageIndex;
                            selectionIndex += 3;
                            Contexts.sharedInstance
                                .audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.pageChangedSFX);

                            UpdateGridView();
                        }
                    }
                    else if (selectionIndex % 4 > 0)
                    {
                        selectionIndex--;
                    }
                }
                break;

            case UIInputActions.Right:
                {
                    // From the right column, move to the next page's left column (7 becomes 4). If
                    // that cell is empty on a short last page, the refresh inside ChangeSelection
                    // moves the cursor to cell 0.
                    if (selectionIndex % 4 == 3)
                    {
                        currentPageIndex = Mathf.Min(currentPageIndex + 1, maxPageIndex);
                        if (pageIndex != currentPageIndex)
                        {
                            pageIndex = currentPageIndex;
                            selectionIndex -= 3;
                            Contexts.sharedInstance
                                .audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.pageChangedSFX);

                            UpdateGridView();
                        }
                    }
                    else if (selectionIndex % 4 < 3 && IsValidSelectionIndex(selectionIndex + 1))
                    {
                        selectionIndex++;
                    }
                }
                break;

            // Page change that keeps the cursor's cell. An empty cell on a short last page is
            // resolved by UpdateSelectionIndex during UpdateGridView.
            case UIInputActions.BottomLeft:
                {
                    currentPageIndex = Mathf.Max(currentPageIndex - 1, 0);
                    if (pageIndex != currentPageIndex)
                    {
                        pageIndex = currentPageIndex;
                        Contexts.sharedInstance
                            .audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.pageChangedSFX);

                        UpdateGridView();
                    }
                }
                break;

            case UIInputActions.BottomRight:
                {
                    currentPageIndex = Mathf.Min(currentPageIndex + 1, maxPageIndex);
                    if (pageIndex != currentPageIndex)
                    {
                        pageIndex = currentPageIndex;
                        Contexts.sharedInstance
                            .audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.pageChangedSFX);

                        UpdateGridView();
                    }
                }
                break;

            default:
                isHandled = false;
                break;
        }

        if (!isHandled)
        {
            return false;
        }

        // Compared against the stored value, which UpdateGridView may already have changed. If the
        // move hit an edge, the cell is still redrawn and the sound played, so the press gives
        // feedback.
        var previousSelectionIndex = isP1 ? p1SelectionIndex : p2SelectionIndex;
        if (selectionIndex != previousSelectionIndex)
        {
            ChangeSelection(playerID, selectionIndex);
        }
        else
        {
            if (IsValidSelectionIndex(selectionIndex))
            {
                UpdateSelectedCellView(selectionIndex);
                Contexts.sharedInstance
                    .audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.selectionChangedSFX);
            }
        }
        return isHandled;
    }

    /// <summary>
    /// True when the cell maps to an existing entry of the current tab's list. Example: page 1,
    /// cell 3 maps to list index 15, so it is valid only with at least 16 entries.
    /// </summary>
    bool IsValidSelectionIndex(int selectionIndex)
    {
        var listCount = 0;
        if (tabType == TabType.Spell)
        {
            listCount = sortedSpells.Count;
        }
        else
        {
            listCount = sortedEquipments.Count;
        }

        return (selectionIndex >= 0) && (GetListIndex(selectionIndex) < listCount);
    }

    int GetListIndex(int selectionIndex)
    {
        const int PAGE_SIZE = 12;
        return pageIndex * PAGE_SIZE + selectionIndex;
    }

    UpgradeDetailViewController GetDetailViewController(int playerId)
    {
        return (playerId == 0) ? p1DetailViewController : p2DetailViewController;
    }

    /// <summary>
    /// In two-player mode only the given player's cursor moves. In one-player mode both are set
    /// together to keep them equal. Nothing happens if the index is unchanged.
    /// </summary>
    void ChangeSelection(int playerId, int selectionIndex)
    {
        if (Contexts.sharedInstance.gameState.IsTwoPlayerMode())
        {
            if (playerId == 0)
            {
                if (p1SelectionIndex != selectionIndex)
                {
                    var previousSelectionIndex = p1SelectionIndex;
                    p1SelectionIndex = selectionIndex;
                    Contexts.sharedInstance
                        .audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.selectionChangedSFX);

                    UpdateSelectionView();
                    UpdateSelectedCellView(previousSelectionIndex);
                    UpdateSelectedCellView(selectionIndex);
                }
            }
            else
            {
                if (p2SelectionIndex != selectionIndex)
                {
                    var previousSelectionIndex = p2SelectionIndex;
                    p2SelectionIndex = selectionIndex;
                    Contexts.sharedInstance
                        .audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.selectionChangedSFX);

                    UpdateSelectionView();
                    UpdateSelectedCellView(previousSelectionIndex);
                    UpdateSelectedCellView(selectionIndex);
                }
            }
        }
        else
        {
            if (p1SelectionIndex != selectionIndex)
            {
                var previousSelectionIndex = p1SelectionIndex;
                p1SelectionIndex = p2SelectionIndex = selectionIndex;
                Contexts.sharedInstance
                    .audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.selectionChangedSFX);

                UpdateSelectionView();
                UpdateSelectedCellView(previousSelectionIndex);
                UpdateSelectedCellView(selectionIndex);
            }
        }
    }

    #endregion

    /// <summary>
    /// Only left clicks count, and they act as player 0 pressing BottomLeft; the next arrow does
    /// the same with BottomRight.
    /// </summary>
    void prevPageArrow_OnPointerClick(UnityEngine.EventSystems.PointerEventData eventData)
    {
        if (eventData.button == UnityEngine.EventSystems.PointerEventData.InputButton.Left)
        {
            HandleInput(0, UIInputActions.BottomLeft);
        }
    }

    void nextPageArrow_OnPointerClick(UnityEngine.EventSystems.PointerEventData eventData)
    {
        if (eventData.button == UnityEngine.EventSystems.PointerEventData.InputButton.Left)
        {
            HandleInput(0, UIInputActions.BottomRight);
        }
    }

    int GetDefaultSelectionIndex()
    {
        return 0;
    }

    /// <summary>
    /// Example with 12 cells: list index 27 maps to cell 3.
    /// </summary>
    int GetSelectionIndex(int listIndex)
    {
        return listIndex % gridCellViewControllers.Length;
    }

    /// <summary>
    /// Reuses the owner and tier already stored on the cell, so only the highlight flags change and
    /// the list is not read again. Empty cells and negative indices are skipped.
    /// </summary>
    void UpdateSelectedCellView(int selectionIndex)
    {
        if (IsValidSelectionIndex(selectionIndex))
        {
            var cellViewController = gridCellViewControllers[selectionIndex];

            cellViewController.SetValues(
                p1SelectionIndex == selectionIndex,
                p2SelectionIndex == selectionIndex,
                cellViewController.itemOwner,
                cellViewController.itemTier);

            cellViewController.UpdateView();
        }
    }

    /// <summary>
    /// Goes through the input context, creating an input action with code 14 for the given player.
    /// </summary>
    void Submit(int playerID)
    {
        Contexts.sharedInstance.input.CreateInputAction(playerID, 14);
    }

    void OnSortTabClick(int idx)
    {
        // The tab index is cast straight to the enum, so the tab order must match
        // EquipmentSortType's order.
        equipmentSortType = (EquipmentSortType)idx;
        DoSort();
    }

    /// <summary>
    /// The page and cursors are kept. After the re-sort, UpdateSelectionIndex moves any cursor that
    /// now points at an empty cell.
    /// </summary>
    void DoSort()
    {
        equipmentComparer.SetSortType(equipmentSortType);
        sortTabViewController.SetSortType(equipmentSortType);
        Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.buttonSFX);

        UpdateGridView();
    }

    /// <summary>
    /// Switches between the two sort keys of the current tab: Melee and Ranged for weapons, Head
    /// and Body otherwise.
    /// </summary>
    void Sort()
    {
        if (tabType == TabType.Weapon)
        {
            equipmentSortType = (equipmentSortType == EquipmentSortType.Melee)
                ? EquipmentSortType.Ranged
                : EquipmentSortType.Melee;
        }
        else
        {
            equipmentSortType = (equipmentSortType == EquipmentSortType.Head)
                ? EquipmentSortType.Body
                : EquipmentSortType.Head;
        }

        DoSort();
    }

    void UpdateSortTabView()
    {
        sortTabViewController.UpdateView();
    }

    void OnP1UpgradeFail()
    {
        OnUpgradeFail(p1SelectionIndex);
    }

    void OnP2UpgradeFail()
    {
        OnUpgradeFail(p2SelectionIndex);
    }

    /// <summary>
    /// Shakes the cell under the failing player's cursor and plays the negative sound.
    /// </summary>
    void OnUpgradeFail(int index)
    {
        gridCellViewControllers[index].Shake();
        Contexts.sharedInstance
            .audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.buttonNegativeSFX);
    }

	/// <summary>
	/// Runs after every selection refresh, so the hints follow the current cursor and tab.
	/// </summary>
	void buttonHints_UpdateView()
	{
		for (var i = 0; i < buttonHints.Length; i++)
		{
			buttonHints[i].UpdateView();
		}
	}
}
