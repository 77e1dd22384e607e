/*
 * Shows the inventory as pages of 12 cells, 4 across and 3 down, filled from the filtered and
 * sorted equipment or from the sorted spells, and keeps one selected cell per player on the shared
 * current page. Selections are cell indices within the page, mapped to list positions as pageIndex
 * * 12 + cell, and invalid ones fall back to cell 0 whenever the view refreshes. Input, hover and
 * clicks change the selection or the page, and then the cells, the pager and both character views
 * are redrawn. Initialize must come before Activate, which wires the events and listeners that
 * Deactivate removes.
 */
using CatQuest.Data;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class GridViewController : InventorySubViewController, IEquippedItemsListener, IInputHandler, IEquippedSpellsListener
{
    /// <summary>
    /// One controller per visible cell, indexed by the page-local selection index; UpdateGrid
    /// writes to indices 0 to 11, so at least 12 are needed.
    /// </summary>
    [SerializeField] private GridCellViewController[]   gridCellViewControllers;
    [SerializeField] private Button                     prevPageArrow;
    [SerializeField] private Button                     nextPageArrow;
    [SerializeField] private PagerViewController        pagerViewController;
    [SerializeField] private SortTabViewController      sortTabViewController;

    /// <summary>
    /// Filter for the equipment list, also handed to the comparer as its sort type; SortEquipment
    /// keeps it in step with the sort tab.
    /// </summary>
    private EquipmentSortType                           equipmentSortType;
    /// <summary>
    /// Each player's selection is a page-local cell index (0 to 11), not a list position;
    /// GetListIndex converts it.
    /// </summary>
    private int                                         p1SelectionIndex;
    private int                                         p2SelectionIndex;
    /// <summary>
    /// Current page, shared by both players.
    /// </summary>
    private int                                         pageIndex;
    /// <summary>
    /// Last valid page, recomputed by UpdateGrid from the current list's count.
    /// </summary>
    private int                                         maxPageIndex;
    
    /// <summary>
    /// Starts at the enum's default value, so SetTabType called with that value does nothing until
    /// the tab actually changes.
    /// </summary>
    private InventoryTabType                            tabType;

    /// <summary>
    /// Equipment copied from game state with filtered-out items removed; rebuilt only by
    /// UpdateInternalLists while the Equipments tab is shown.
    /// </summary>
    private List<Equipment>                             sortedEquipments                = new List<Equipment>();
    private EquipmentComparerV2                         equipmentComparer               = new EquipmentComparerV2(EquipmentSortType.All);

    /// <summary>
    /// Spells copied from game state and sorted; rebuilt only while the Spells tab is shown.
    /// </summary>
    private List<SpellAttained>                         sortedSpells                    = new List<SpellAttained>();
    private SpellComparer                               spellComparer                   = new SpellComparer();

    private InventoryCharacterViewController            p1CharacterViewController;
    private InventoryCharacterViewController            p2CharacterViewController;

    #region Initialization
    /// <summary>
    /// Must run before Activate, Deactivate or any refresh, since all of them dereference these two
    /// views.
    /// </summary>
    public void Initialize(InventoryCharacterViewController p1CharacterViewController, InventoryCharacterViewController p2CharacterViewController)
    {
        this.p1CharacterViewController              = p1CharacterViewController;
        this.p2CharacterViewController              = p2CharacterViewController;
    }

    /// <summary>
    /// Subscribes the grid to its cells, the sort tab, the pager arrows, both character views and
    /// the equipped items and spells. Deactivate removes the same handler methods again; the
    /// anonymous delegates are cleared there another way.
    /// </summary>
    public void Activate()
    {
        GameStateContext gameStateContext           = Contexts.sharedInstance.gameState;

        gameStateContext.equippedItemsEntity.AddEquippedItemsListener(this);
        gameStateContext.equippedSpellsEntity.AddEquippedSpellsListener(this);

        for (int i = 0; i < gridCellViewControllers.Length; ++i)
        {
            var gridView                            = gridCellViewControllers[i];
            gridView.OnCellEnter.AddListener(OnCellEnter);
            gridView.OnCellExit.AddListener(OnCellExit);
            gridView.OnCellClick.AddListener(OnCellClick);
        }

        sortTabViewController.OnSortTabClick.AddListener(OnSortTabClick);

        // Cross-wires the two character views so an equip on one is reported to the other's
        // ReactToOther handlers; the grid itself takes no part in these calls.
        p1CharacterViewController.OnSpellEquipped   .AddListener(p2CharacterViewController.ReactToOtherSpellEquipped);
        p1CharacterViewController.OnItemEquipped    .AddListener(p2CharacterViewController.ReactToOtherItemEquipped);
        p2CharacterViewController.OnSpellEquipped   .AddListener(p1CharacterViewController.ReactToOtherSpellEquipped);
        p2CharacterViewController.OnItemEquipped    .AddListener(p1CharacterViewController.ReactToOtherItemEquipped);

        // An equip failure on either side shakes the cell that player has selected.
        p1CharacterViewController.OnEquipFail       .AddListener(OnP1EquipFail);
        p2CharacterViewController.OnEquipFail       .AddListener(OnP2EquipFail);
        p1CharacterViewController.OnSpellEquipMode  .AddListener(p2CharacterViewController.ReactToOtherSpellEquipMode);
        p2CharacterViewController.OnSpellEquipMode  .AddListener(p1CharacterViewController.ReactToOtherSpellEquipMode);

        // Clicking an equipped spell slot selects that spell's cell. GetSelectionIndex keeps only
        // the position within a page (list index 14 gives cell 2), and pageIndex is not changed.
        // If the spell is missing, IndexOf returns -1, which stays -1 under C# %, and the refresh
        // inside SelectCell then resets that selection to cell 0.
        p1CharacterViewController.OnEquippedSpellSlotClick.AddListener(
            delegate (SpellAttained spell) 
            {
                int listIndex                       = sortedSpells.IndexOf(spell);
                SelectCell(GetSelectionIndex(listIndex), ref p1SelectionIndex);
            }
        );
        p2CharacterViewController.OnEquippedSpellSlotClick.AddListener(
            delegate (SpellAttained spell)
            {
                int listIndex                       = sortedSpells.IndexOf(spell);
                SelectCell(GetSelectionIndex(listIndex), ref p2SelectionIndex);
            }
        );


        // Mirrors each character's spell-equip mode onto the cell that player has selected;
        // skipped while the index is negative, since it is used to index the cell array.
        p1CharacterViewController.OnSpellEquipMode.AddListener(
            delegate (bool inSpellEquipMode)
            {
                if (p1SelectionIndex < 0)
                {
                    return;
                }

                gridCellViewControllers[p1SelectionIndex].SetIsInSpellEquipMode(inSpellEquipMode);
                UpdateSelectedCellView(p1SelectionIndex);
            }
        );
        p2CharacterViewController.OnSpellEquipMode.AddListener(
            delegate (bool inSpellEquipMode)
            {
                if (p2SelectionIndex < 0)
                {
                    return;
                }

                gridCellViewControllers[p2SelectionIndex].SetIsInSpellEquipMode(inSpellEquipMode);
                UpdateSelectedCellView(p2SelectionIndex);
            }
        );

        // The arrow handlers receive PointerEventData and turn the page only on a left click.
        prevPageArrow.OnPointerClickAsRelay()       .AddListener(prevPageArrow_OnPointerClick);
        nextPageArrow.OnPointerClickAsRelay()       .AddListener(nextPageArrow_OnPointerClick);
    }

    private void OnP1EquipFail()
    {
        OnEquipFail(p1SelectionIndex);
    }

    private void OnP2EquipFail()
    {
        OnEquipFail(p2SelectionIndex);
    }

    /// <summary>
    /// The index is the failing player's page-local selection; the cell shakes and the negative
    /// button sound plays.
    /// </summary>
    private void OnEquipFail(int index)
    {
        gridCellViewControllers[index].Shake();

        var inventoryConfig             = SingletonScriptableObject<InventoryConfig>.Instance;

        Contexts.sharedInstance.audio.CreateSFX(inventoryConfig.buttonNegativeSFX);
    }

    /// <summary>
    /// Reverses Activate.
    /// </summary>
    public void Deactivate()
    {
        GameStateContext gameStateContext           = Contexts.sharedInstance.gameState;

        // Removal is tried only when the entity reports a listener, so a Deactivate with no
        // matching Activate skips it.
        if (gameStateContext.equippedItemsEntity.hasEquippedItemsListener)
        {
            gameStateContext.equippedItemsEntity.RemoveEquippedItemsListener(this);
        }

        if (gameStateContext.equippedSpellsEntity.hasEquippedSpellsListener)
        {
            gameStateContext.equippedSpellsEntity.RemoveEquippedSpellsListener(this);
        }

        for (int i = 0; i < gridCellViewControllers.Length; ++i)
        {
            var gridView                            = gridCellViewControllers[i];
            gridView.OnCellEnter.RemoveListener(OnCellEnter);
            gridView.OnCellExit.RemoveListener(OnCellExit);
            gridView.OnCellClick.RemoveListener(OnCellClick);
        }

        sortTabViewController.OnSortTabClick.RemoveListener(OnSortTabClick);

        p1CharacterViewController.OnSpellEquipped   .RemoveListener(p2CharacterViewController.ReactToOtherSpellEquipped);
        p1CharacterViewController.OnItemEquipped    .RemoveListener(p2CharacterViewController.ReactToOtherItemEquipped);
        p2CharacterViewController.OnSpellEquipped   .RemoveListener(p1CharacterViewController.ReactToOtherSpellEquipped);
        p2CharacterViewController.OnItemEquipped    .RemoveListener(p1CharacterViewController.ReactToOtherItemEquipped);
        
        p1CharacterViewController.OnEquipFail       .RemoveListener(OnP1EquipFail);
        p2CharacterViewController.OnEquipFail       .RemoveListener(OnP2EquipFail);
        // The anonymous delegates added in Activate have no reference to pass to RemoveListener,
        // so these events are cleared whole; the ReactToOtherSpellEquipMode links from Activate
        // are not removed one by one and go with them.
        p1CharacterViewController.OnSpellEquipMode  .RemoveAll(includeNamed: true, includeUnnamed: true);
        p2CharacterViewController.OnSpellEquipMode  .RemoveAll(includeNamed: true, includeUnnamed: true);

        p1CharacterViewController.OnEquippedSpellSlotClick.RemoveAll(includeNamed: true, includeUnnamed: true);
        p2CharacterViewController.OnEquippedSpellSlotClick.RemoveAll(includeNamed: true, includeUnnamed: true);

        prevPageArrow.OnPointerClickAsRelay()       .RemoveListener(prevPageArrow_OnPointerClick);
        nextPageArrow.OnPointerClickAsRelay()       .RemoveListener(nextPageArrow_OnPointerClick);
    }

    #endregion

    #region Interface

    /// <summary>
    /// Switching tabs resets both players to page 0, cell 0 and rebuilds the new tab's list sorted.
    /// The list must be rebuilt before UpdateGridView, so that paging and validation see the new
    /// count.
    /// </summary>
    public void SetTabType(InventoryTabType tabType)
    {
        if(tabType != this.tabType)
        {
            this.tabType                            = tabType;
            pageIndex                               = 0;
            p1SelectionIndex                        = p2SelectionIndex = GetDefaultSelectionIndex();
            UpdateInternalLists(true);
            UpdateGridView(repopulate: false);
        }
    }
    
    /// <summary>
    /// World position of the player's selected cell; playerID 0 reads player one, and any other
    /// value reads player two.
    /// </summary>
    public Vector3 GetPlayerSelectedCellPosition(int playerID)
    {
        if (playerID == 0)
        {
            return gridCellViewControllers[p1SelectionIndex].transform.position;
        }

        return gridCellViewControllers[p2SelectionIndex].transform.position;
    }

    #endregion

    #region On Click, Mouse Over

    /// <summary>
    /// Hover selects only under the Console input system type and only while neither character view
    /// is in spell-equip mode. The hovered cell goes to player one when keyboard and mouse belong
    /// to player 0, and otherwise to player two.
    /// </summary>
    private void OnCellEnter(GridCellViewController cell)
    {
        var inputSystemType     = Contexts.sharedInstance.input.inputSystemType.value;

        if(inputSystemType      == InputSystemType.Console)
        {
            bool isSpellEquipMode   = p1CharacterViewController.isInSpellEquipMode || p2CharacterViewController.isInSpellEquipMode;
            bool playerIsKB         = ScriptingUtils.IsKBMAssignedToPlayer(0);

            if (!isSpellEquipMode)
            {
                if (playerIsKB)
                {
                    SelectCell(System.Array.IndexOf(gridCellViewControllers, cell), ref p1SelectionIndex);
                }
                else
                {
                    SelectCell(System.Array.IndexOf(gridCellViewControllers, cell), ref p2SelectionIndex);
                }
            }
        }
    }

    private void OnCellExit(GridCellViewController cell)
    {
    }
    
    /// <summary>
    /// A click selects the cell for player one if keyboard and mouse are assigned to player 0, else
    /// for player two. Under the Console input system type it also raises a Submit action for that
    /// player, so one click both selects and confirms.
    /// </summary>
    private void OnCellClick(GridCellViewController cell)
    {
        int playerId;

        if (ScriptingUtils.IsKBMAssignedToPlayer(0))
        {
            SelectCell(System.Array.IndexOf(gridCellViewControllers, cell), ref p1SelectionIndex);
            playerId        = 0;
        }
        else
        {
            SelectCell(System.Array.IndexOf(gridCellViewControllers, cell), ref p2SelectionIndex);
            playerId        = 1;
        }

        var inputSystemType     = Contexts.sharedInstance.input.inputSystemType.value;

        if (inputSystemType      == InputSystemType.Console)
        {
            Submit(playerId);
        }
    }

    /// <summary>
    /// Writes through the ref field and, in single-player mode, copies the index to the other
    /// player, then plays the selection sound even when the index did not change.
    /// UpdateSelectionView runs before the old and new cells are redrawn, so an invalid index is
    /// already replaced by cell 0; UpdateSelectedCellView ignores the invalid one.
    /// </summary>
    private void SelectCell(int newIndex, ref int selectionIndex)
    {
        int lastIndex                               = selectionIndex;
        selectionIndex                              = newIndex;

        var gameState                               = Contexts.sharedInstance.gameState;
        bool isTwoPlayerMode                        = gameState.IsTwoPlayerMode();
        
        if(!isTwoPlayerMode)
        {
            p1SelectionIndex                        = newIndex;
            p2SelectionIndex                        = newIndex;
        }

        var inventoryConfig                         = SingletonScriptableObject<InventoryConfig>.Instance;

        Contexts.sharedInstance.audio.CreateSFX(inventoryConfig.selectionChangedSFX);

        UpdateSelectionView();
        UpdateSelectedCellView(lastIndex);
        UpdateSelectedCellView(newIndex);
    }

    #endregion


    #region Update View
    /// <summary>
    /// Replaces each player's invalid selection with cell 0 through SelectCell, which plays the
    /// sound and refreshes again. That nested check ends because an invalid cell 0, as on an empty
    /// list, maps to 0 and matches.
    /// </summary>
    private void UpdateSelectionIndex()
    {
        int p1ValidSelectionIndex                   = IsValidSelectionIndex(p1SelectionIndex) ? p1SelectionIndex : GetDefaultSelectionIndex();

        if (p1ValidSelectionIndex != p1SelectionIndex)
        {
            SelectCell(p1ValidSelectionIndex, ref p1SelectionIndex);
        }

        int p2ValidSelectionIndex                   = IsValidSelectionIndex(p2SelectionIndex) ? p2SelectionIndex : GetDefaultSelectionIndex();

        if (p2ValidSelectionIndex != p2SelectionIndex)
        {
            SelectCell(p2ValidSelectionIndex, ref p2SelectionIndex);
        }
    }

    /// <summary>
    /// Full redraw of the current page. Cells are cleared first, so slots past the end of the list
    /// stay empty. UpdateGrid then fills them and sets maxPageIndex, which the pager needs inside
    /// UpdateSelectionView. The lists are not rebuilt here.
    /// </summary>
    private void UpdateGridView(bool repopulate = false)
    {
        ResetGridView();
        UpdateGrid();
        UpdateSelectionView();
        UpdateSortTabView();
    }

    /// <summary>
    /// Selections are validated before the pager and the character views read them.
    /// </summary>
    private void UpdateSelectionView()
    {
        UpdateSelectionIndex();
        UpdatePagerView();
        UpdateCharacterView();
    }

    /// <summary>
    /// Only the current tab's list is rebuilt from game state, and the other keeps its old
    /// contents. Equipment is filtered by equipmentSortType and sorted only when sort is true,
    /// while spells are always sorted.
    /// </summary>
    private void UpdateInternalLists(bool sort)
    {
        if (tabType == InventoryTabType.Equipments)
        {
            sortedEquipments.Clear();
            sortedEquipments.AddRange      (Contexts.sharedInstance.gameState.equipmentList.value);
            sortedEquipments.RemoveAll     (item => EquipmentFilter(item));

            if (sort)
            {
                sortedEquipments.Sort      (equipmentComparer);
            }
        }

        if (tabType == InventoryTabType.Spells)
        {
            sortedSpells.Clear();
            sortedSpells.AddRange          (Contexts.sharedInstance.gameState.spellsAttainedList.value);
            sortedSpells.Sort              (spellComparer);
        }
    }

    private void ResetGridView()
    {
        for (int i = 0; i < gridCellViewControllers.Length; ++i)
        {
            var cellViewController      = gridCellViewControllers[i];
            cellViewController.Reset();
        }
    }

    private void UpdateGrid()
    {
        if (tabType == InventoryTabType.Equipments)
        {
            // The page covers list positions pageIndex * 12 up to the end of the list; with 30
            // items on page 2, that is positions 24 to 29 in cells 0 to 5.
            int graphicsIndexStartPoint                 = pageIndex * 12;
            int graphicsIndexEndPoint                   = Mathf.Min(graphicsIndexStartPoint + 12, sortedEquipments.Count);

            for (int graphicsIndex = graphicsIndexStartPoint; graphicsIndex < graphicsIndexEndPoint; graphicsIndex++)
            {
                var equipment                           = sortedEquipments[graphicsIndex];
                int cellIndex                           = graphicsIndex - graphicsIndexStartPoint;
                UpdateCellView(
                    cellViewController:                 gridCellViewControllers[cellIndex],
                    cellIndex:                          cellIndex,
                    sprite:                             equipment.itemData.icon,
                    owner:                              Contexts.sharedInstance.gameState.GetEquipmentOwner(equipment),
                    itemTier:                           equipment.itemData.tier,
                    useNativeSize:                      equipment.itemData.isLongWeapon
                );
            }

            // With 30 items this is 29 / 12 = 2, 12 items give 0 and 13 give 1; an empty list
            // gives -1 / 12, which C# truncates to 0.
            maxPageIndex                                = (sortedEquipments.Count - 1) / 12;
        }

        if (tabType == InventoryTabType.Spells)
        {
            int graphicsIndexStartPoint                 = pageIndex * 12;
            int graphicsIndexEndPoint                   = Mathf.Min(graphicsIndexStartPoint + 12, sortedSpells.Count);

            for (int graphicsIndex = graphicsIndexStartPoint; graphicsIndex < graphicsIndexEndPoint; graphicsIndex++)
            {
                var spell                               = sortedSpells[graphicsIndex];
                int cellIndex                           = graphicsIndex - graphicsIndexStartPoint;
                UpdateCellView(
                    cellViewController:                 gridCellViewControllers[cellIndex],
                    cellIndex:                          cellIndex,
                    sprite:                             spell.data.icon,
                    owner:                              Contexts.sharedInstance.gameState.GetSpellOwner(spell),
                    itemTier:                           ItemTier.Common
                );
            }

            maxPageIndex                                = (sortedSpells.Count - 1) / 12;
        }
    }

    /// <summary>
    /// Draws one filled cell. The selection flags compare page-local indices, so both players can
    /// be marked on the same cell.
    /// </summary>
    private void UpdateCellView(GridCellViewController cellViewController, int cellIndex, Sprite sprite, Owner owner, ItemTier itemTier, bool useNativeSize = false)
    {
        bool isTwoPlayerMode                            = Contexts.sharedInstance.gameState.IsTwoPlayerMode();

        cellViewController.SetItemImage(sprite, useNativeSize);
        cellViewController.isTwoPlayerMode              = isTwoPlayerMode;
        cellViewController.SetValues(
            isSelectedByP1                              : p1SelectionIndex == cellIndex,
            isSelectedByP2                              : p2SelectionIndex == cellIndex,
            itemOwner                                   : owner,
            itemTier                                    : itemTier
        );
        cellViewController.UpdateView();
    }

    /// <summary>
    /// Each arrow is shown only when a page exists in its direction, so with a single page both are
    /// hidden.
    /// </summary>
    private void UpdatePagerView()
    {
        prevPageArrow.gameObject.SetActive(pageIndex > 0);
        nextPageArrow.gameObject.SetActive(pageIndex < maxPageIndex);

        pagerViewController.SetValues(pageIndex, maxPageIndex);
        pagerViewController.UpdateView();
    }

    /// <summary>
    /// Each character view gets its player's selected entry from the current tab's list, or null
    /// when the selection is invalid, and the other kind is cleared.
    /// </summary>
    private void UpdateCharacterView()
    {
        if (tabType == InventoryTabType.Equipments)
        {
            p1CharacterViewController.SetSelectedItem(IsValidSelectionIndex(p1SelectionIndex) ? sortedEquipments[GetListIndex(p1SelectionIndex)] : null);
            p2CharacterViewController.SetSelectedItem(IsValidSelectionIndex(p2SelectionIndex) ? sortedEquipments[GetListIndex(p2SelectionIndex)] : null);
            p1CharacterViewController.SetSelectedSpell(null);
            p2CharacterViewController.SetSelectedSpell(null);
            p1CharacterViewController.UpdateView();
            p2CharacterViewController.UpdateView();
        }

        if (tabType == InventoryTabType.Spells)
        {
            p1CharacterViewController.SetSelectedItem(null);
            p2CharacterViewController.SetSelectedItem(null);
            p1CharacterViewController.SetSelectedSpell(IsValidSelectionIndex(p1SelectionIndex) ? sortedSpells[GetListIndex(p1SelectionIndex)] : null);
            p2CharacterViewController.SetSelectedSpell(IsValidSelectionIndex(p2SelectionIndex) ? sortedSpells[GetListIndex(p2SelectionIndex)] : null);
            p1CharacterViewController.UpdateView();
            p2CharacterViewController.UpdateView();
        }
    }
    #endregion

    #region HandleInput

    /// <summary>
    /// The player's character view gets the action first, and if it handles it the grid does
    /// nothing. Otherwise a local copy of the selection moves on the 4-column grid, possibly
    /// turning the page, and the result is applied through ChangeSelection at the end. Only actions
    /// the grid does not use return false.
    /// </summary>
    public bool HandleInput(int playerID, UIInputActions action)
    {
        var inventoryConfig                         = SingletonScriptableObject<InventoryConfig>.Instance;
        var inputSystemType                         = Contexts.sharedInstance.input.inputSystemType.value;

        bool hasHandledInput                        = false;

        InventoryCharacterViewController characterViewController    = GetCharacterViewController(playerID);
        bool characterHandledInput                  = characterViewController.HandleInput(action, playerID);

        if (characterHandledInput)
        {
            return true;
        }

        if (!hasHandledInput)
        {
            bool isPlayer0                              = playerID == 0;
            int selectionIndex                          = isPlayer0 ? p1SelectionIndex : p2SelectionIndex;
            int pageIndex                               = this.pageIndex;

            hasHandledInput     = true;

            switch (action)
            {
                case UIInputActions.Up:

                    // Indices 0 to 3 are the top row; Up from there leaves the selection where it
                    // is.
                    if (selectionIndex > 3)
                    {
                        selectionIndex -= 4;
                    }

                    break;

                case UIInputActions.Down:

                    // Down moves a row only from the top two rows and only onto a filled cell; for
                    // example, 5 becomes 9 on page 0 when there are at least 10 entries.
                    if (selectionIndex < 8 && IsValidSelectionIndex(selectionIndex + 4))
                    {
                        selectionIndex += 4;
                    }

                    break;

                case UIInputActions.Left:

                    // From column 0, Left turns to the previous page and lands in column 3 of the
                    // same row, so cell 4 becomes 7; on page 0 nothing moves. UpdateGridView runs
                    // while the old selection is still stored, and the new index is applied
                    // afterwards.
                    if (selectionIndex % 4 == 0)
                    {
                        int newPageIndex            = Mathf.Max(pageIndex - 1, 0);

                        if (this.pageIndex != newPageIndex)
                        {
                            this.pageIndex = newPageIndex;
                            selectionIndex += 3;
                            Contexts.sharedInstance.audio.CreateSFX(inventoryConfig.pageChangedSFX);
                            UpdateGridView();
                        }
                    }
                    else if (selectionIndex % 4 > 0)
                    {
                        selectionIndex--;
                    }

                    break;

                case UIInputActions.Right:

                    // From column 3, Right turns to the next page and lands in column 0 of the
                    // same row, so 7 becomes 4. With 14 items the next page fills only cells 0 and
                    // 1, and validation then moves the selection to cell 0.
                    if (selectionIndex % 4 == 3)
                    {
                        int newPageIndex            = Mathf.Min(pageIndex + 1, maxPageIndex);

                        if (this.pageIndex != newPageIndex)
                        {
                            this.pageIndex = newPageIndex;
                            selectionIndex -= 3;
                            Contexts.sharedInstance.audio.CreateSFX(inventoryConfig.pageChangedSFX);
                            UpdateGridView();
                        }
                    }
                    else if (selectionIndex % 4 < 3)
                    {
                        // Within a page, Right moves only onto a filled cell.
                        if (IsValidSelectionIndex(selectionIndex + 1))
                        {
                            selectionIndex++;
                        }
                    }

                    break;


                // Sort cycling exists only on the Equipments tab and returns at once, because
                // SortEquipment has already reset and redrawn the grid. On the Spells tab these
                // actions count as handled with no movement.
                case UIInputActions.BottomLeft:
                    if (tabType == InventoryTabType.Equipments)
                    {
                        PreviousSortType();
                        return true;
                    }

                    break;

                case UIInputActions.Sort:
                case UIInputActions.BottomRight:
                    if (tabType == InventoryTabType.Equipments)
                    {
                        NextSortType();
                        return true;
                    }
                    break;


                default:

                    hasHandledInput                         = false;

                    break;
            }
            
            if (!hasHandledInput)
            {
                return false;
            }
            else
            {
                // Read again from the field, because a page change above may already have reset it
                // through UpdateGridView.
                int oldSelectionIndex                   = isPlayer0 ? p1SelectionIndex : p2SelectionIndex;

                // An unchanged selection, such as Up on the top row, still counts as handled: the
                // cell is redrawn and the selection sound plays.
                if (selectionIndex == oldSelectionIndex)
                {
                    if (IsValidSelectionIndex(selectionIndex))
                    {
                        UpdateSelectedCellView(selectionIndex);
                        Contexts.sharedInstance.audio.CreateSFX(inventoryConfig.selectionChangedSFX);
                    }
                }
                else
                {
                    ChangeSelection(playerID, selectionIndex);
                }
            }
        }

        return hasHandledInput;
    }

    /// <summary>
    /// True when the page-local index maps to an existing entry of the current tab's list; for
    /// example, cell 3 on page 1 is entry 15 and needs at least 16 entries. The index is not capped
    /// at 11 here, so callers keep it within a page.
    /// </summary>
    private bool IsValidSelectionIndex(int selectionIndex)
    {
        int listCount                                   = 0;

        if (tabType == InventoryTabType.Equipments)
        {
            listCount                                   = sortedEquipments.Count;
        }

        if (tabType == InventoryTabType.Spells)
        {
            listCount                                   = sortedSpells.Count;
        }

        return selectionIndex >= 0 && GetListIndex(selectionIndex) < listCount;
    }

    private int GetListIndex(int selectionIndex)
    {
        return pageIndex * 12 + selectionIndex;
    }

    /// <summary>
    /// In two-player mode the view follows the player ID. In single-player mode it is whichever
    /// view is active, player one's first, regardless of the ID, and with neither active it throws.
    /// </summary>
    private InventoryCharacterViewController GetCharacterViewController(int playerId)
    {
        if (Contexts.sharedInstance.gameState.IsTwoPlayerMode())
        {
            return (playerId == 0) ? p1CharacterViewController : p2CharacterViewController;
        }

        if (p1CharacterViewController.isActive)
        {
            return p1CharacterViewController;
        }

        if (p2CharacterViewController.isActive)
        {
            return p2CharacterViewController;
        }

        throw new UnityException("GridViewController::GetCharacterViewController");
    }

    /// <summary>
    /// In two-player mode only the acting player's index changes, and in single-player mode both
    /// move together. Unlike SelectCell, an unchanged index does nothing here, not even the sound.
    /// </summary>
    private void ChangeSelection(int playerId, int selectionIndex)
    {
        var inventoryConfig                             = SingletonScriptableObject<InventoryConfig>.Instance;

        if (Contexts.sharedInstance.gameState.IsTwoPlayerMode())
        {
            if (playerId == 0)
            {
                int p1OldSelectionIndex                 = p1SelectionIndex;
                if (p1OldSelectionIndex != selectionIndex)
                {
                    p1SelectionIndex                    = selectionIndex;

                    Contexts.sharedInstance.audio.CreateSFX(inventoryConfig.selectionChangedSFX);
                    UpdateSelectionView();
                    UpdateSelectedCellView(p1OldSelectionIndex);
                    UpdateSelectedCellView(selectionIndex);
                }
            }
            else
            {
                int p2OldSelectionIndex                 = p2SelectionIndex;
                if (p2OldSelectionIndex != selectionIndex)
                {
                    p2SelectionIndex                    = selectionIndex;

                    Contexts.sharedInstance.audio.CreateSFX(inventoryConfig.selectionChangedSFX);
                    UpdateSelectionView();
                    UpdateSelectedCellView(p2OldSelectionIndex);
                    UpdateSelectedCellView(selectionIndex);
                }
            }
        }
        else
        {
            int oldSelectionIndex                       = p1SelectionIndex;
            if (oldSelectionIndex != selectionIndex)
            {
                p1SelectionIndex = p2SelectionIndex     = selectionIndex;

                Contexts.sharedInstance.audio.CreateSFX(inventoryConfig.selectionChangedSFX);
                UpdateSelectionView();
                UpdateSelectedCellView(oldSelectionIndex);
                UpdateSelectedCellView(selectionIndex);
            }
        }
    }

    /// <summary>
    /// Redraws one cell's selection markers from the current fields and keeps its owner and tier;
    /// invalid indices, including negative ones, are ignored.
    /// </summary>
    private void UpdateSelectedCellView(int selectionIndex)
    {
        if (IsValidSelectionIndex(selectionIndex))
        {
            var cellViewController                      = gridCellViewControllers[selectionIndex];
            cellViewController.SetValues(
                isSelectedByP1                          : p1SelectionIndex == selectionIndex,
                isSelectedByP2                          : p2SelectionIndex == selectionIndex,
                itemOwner                               : cellViewController.itemOwner,
                itemTier                                : cellViewController.itemTier
            );

            var gameState                               = Contexts.sharedInstance.gameState;
            // Spell-equip highlighting is driven from the active character's state only in single-player
            // mode.
            if (gameState.gameMode.value == GameMode.SinglePlayer)
            {
                // With neither character view active, GetCharacterViewController would throw, so
                // the highlight is turned off instead.
                if (p1CharacterViewController.isActive || p2CharacterViewController.isActive)
                {
                    InventoryCharacterViewController characterViewController    = GetCharacterViewController(0);
                    cellViewController.SetIsInSpellEquipMode(characterViewController.isInSpellEquipMode);
                }
                else
                {
                    cellViewController.SetIsInSpellEquipMode(false);
                }
            }

            cellViewController.UpdateView();
        }
    }
    
    #endregion

    #region On Button clicks
    private void prevPageArrow_OnPointerClick(PointerEventData eventData)
    {
        if (eventData.button == PointerEventData.InputButton.Left)
        {
            PreviousPage();
        }
    }

    private void nextPageArrow_OnPointerClick(PointerEventData eventData)
    {
        if (eventData.button == PointerEventData.InputButton.Left)
        {
            NextPage();
        }
    }
    #endregion

    #region Helpers

    /// <summary>
    /// Cell 0, used after tab and sort changes and in place of invalid selections.
    /// </summary>
    private int GetDefaultSelectionIndex()
    {
        return 0;
    }

    /// <summary>
    /// Maps a list position to a cell by remainder; the page is not derived from it.
    /// </summary>
    private int GetSelectionIndex(int listIndex)
    {
        return listIndex % gridCellViewControllers.Length;
    }

    /// <summary>
    /// Creates a Submit input action for the given player.
    /// </summary>
    private void Submit(int playerID)
    {
        Contexts.sharedInstance.input.CreateInputAction(playerID, (int)UIInputActions.Submit);
    }
    #endregion

    #region Sorting

    private bool EquipmentFilter(Equipment equipment)
    {
        // Returns true if the item should be removed from the list, false if it should be kept.
        EquipmentPartType equipmentPartType         = equipment.itemData.partType;

        // All keeps everything. Body and Head keep items of that part type, and Melee and Ranged
        // keep weapons of that weapon type. Anything else is removed, including items under a sort
        // type not checked here.
        if (equipmentSortType == EquipmentSortType.All)
        {
            return false;
        }
        
        if (equipmentSortType == EquipmentSortType.Body && equipmentPartType == EquipmentPartType.Body)
        {
            return false;
        }

        if (equipmentSortType == EquipmentSortType.Head && equipmentPartType == EquipmentPartType.Head)
        {
            return false;
        }

        if (equipmentSortType == EquipmentSortType.Melee && 
            equipmentPartType == EquipmentPartType.Weapon && 
            equipment.itemData.weaponType == WeaponType.Melee)
        {
            return false;
        }

        if (equipmentSortType == EquipmentSortType.Ranged && 
            equipmentPartType == EquipmentPartType.Weapon && 
            equipment.itemData.weaponType == WeaponType.Ranged)
        {
            return false;
        }

        return true;
    }

    private void OnSortTabClick(int idx)
    {
        // The tab index is cast straight to the sort type, so the tab order has to match the
        // enum's numbering.
        equipmentSortType = (EquipmentSortType) idx;
        SortEquipment();
    }

    private void NextSortType()
    {
        int sortTypeCount                           = 5;
        int sortTypeIndex                           = (int)equipmentSortType;
        // Steps forward through the sort values 0 to 4 and wraps 4 to 0; the fixed count of 5 has
        // to match the number of sort types.
        sortTypeIndex                               = (sortTypeIndex + sortTypeCount + 1) % sortTypeCount;
        equipmentSortType                           = (EquipmentSortType) sortTypeIndex;

        SortEquipment();
    }

    private void PreviousSortType()
    {
        int sortTypeCount                           = 5;
        int sortTypeIndex                           = (int)equipmentSortType;
        // Adding the count first keeps the result non-negative, since C# % keeps the sign of the
        // left operand: 0 becomes (0 + 5 - 1) % 5 = 4.
        sortTypeIndex                               = (sortTypeIndex + sortTypeCount - 1) % sortTypeCount;
        equipmentSortType                           = (EquipmentSortType) sortTypeIndex;

        SortEquipment();
    }

    private void SortEquipment()
    {
        // Resets to page 0 and cell 0. The comparer's type is set before the rebuild, because
        // UpdateInternalLists filters by equipmentSortType and sorts with that comparer; on the
        // Spells tab only the spell list is rebuilt.
        pageIndex                                   = 0;
        p1SelectionIndex                            = p2SelectionIndex = GetDefaultSelectionIndex();
        equipmentComparer.SetSortType(equipmentSortType);
        UpdateInternalLists(sort: true);
        equipmentComparer.SetSortType(equipmentSortType);
        sortTabViewController.SetSortType(equipmentSortType);

        var inventoryConfig                         = SingletonScriptableObject<InventoryConfig>.Instance;

        Contexts.sharedInstance.audio.CreateSFX(inventoryConfig.buttonSFX);
        UpdateGridView();
    }

    private void UpdateSortTabView()
    {
        sortTabViewController.UpdateView();
    }

    #endregion

    #region Pagination

    private void NextPage()
    {
        int newPageIndex                            = pageIndex;
        // Clamped at maxPageIndex, so on the last page nothing happens and no sound plays.
        newPageIndex                                = Mathf.Min(newPageIndex + 1, maxPageIndex);
        if (pageIndex != newPageIndex)
        {
            pageIndex                               = newPageIndex;
            var inventoryConfig                     = SingletonScriptableObject<InventoryConfig>.Instance;
            Contexts.sharedInstance.audio.CreateSFX(inventoryConfig.pageChangedSFX);
            UpdateGridView();
        }
    }

    private void PreviousPage()
    {
        int newPageIndex                            = pageIndex;
        newPageIndex                                = Mathf.Min(newPageIndex - 1, maxPageIndex);
        // The sound and the redraw happen only when the index changes.
        if (pageIndex != newPageIndex)
        {
            pageIndex                               = newPageIndex;
            var inventoryConfig                     = SingletonScriptableObject<InventoryConfig>.Instance;
            Contexts.sharedInstance.audio.CreateSFX(inventoryConfig.pageChangedSFX);
            UpdateGridView();
        }
    }
    #endregion

    #region Listeners
    void IEquippedItemsListener.OnEquippedItems(GameStateEntity entity, EquippedItem[] cat, EquippedItem[] dog)
    {
        // Equipped items or spells changed, so the owners shown on the cells may differ and the
        // page is redrawn; the lists themselves are not rebuilt.
        UpdateGridView();
    }

    void IEquippedSpellsListener.OnEquippedSpells(GameStateEntity entity, SpellAttained[] catSpells, SpellAttained[] dogSpells)
    {
        UpdateGridView();
    }
    #endregion
}
