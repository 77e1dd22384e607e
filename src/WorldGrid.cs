using System.Collections.Generic;
using UnityEngine;
using CatQuest.Enums;

/// <summary>
/// Serializable so the settings can be shown and edited in the inspector.
/// </summary>
[System.Serializable]
public class WorldGridSettings
{
    public int rows;
    public int columns;
    public float cellWidth;
    public float cellHeight;
    public Vector3 center;
    public Vector3 offset;
}

/// <summary>
/// Coordinate within a WorldGrid.
/// </summary>
public struct WorldGridCellCoord
{
    public static WorldGridCellCoord origin
    {
        get
        {
            return new WorldGridCellCoord { r = 0, c = 0 };
        }
    }

    public int r;
    public int c;

    /// <summary>
    /// Component-wise sum, used to apply neighbour offsets.
    /// </summary>
    public static WorldGridCellCoord operator +(WorldGridCellCoord a, WorldGridCellCoord b)
    {
        return new WorldGridCellCoord { r = a.r + b.r, c = a.c + b.c };
    }

    /// <summary>
    /// Compares row and column only. It is used to detect a change of cell.
    /// </summary>
    public static bool Equals(WorldGridCellCoord a, WorldGridCellCoord b)
    {
        return a.r == b.r && a.c == b.c;
    }
}

/// <summary>
/// Grid structure that stores <see cref="WorldGridCell"/>s.
/// 
/// The actives cell are the cells in the same, left, right, above, below and diagonal
/// from the cell that contains the <see cref="WorldGrid.lastCoord"/> position.
/// 
/// So if the lastCoord cell moved, the adjacent cells also get updated.
/// </summary>
public class WorldGrid
{
    public int rows { get; private set; }
    public int columns { get; private set; }
    public float worldWidth { get; private set; }
    public float worldHeight { get; private set; }
    public float cellWidth { get; private set; }
    public float cellHeight { get; private set; }

    /// <summary>
    /// Stored row-major: index = row * columns + column.
    /// </summary>
    WorldGridCell[] cells;

    /// <summary>
    /// Holds up to 8 neighbours of the centre cell.
    /// </summary>
    WorldGridCell[] adjacentCells = new WorldGridCell[MAX_ACTIVE_CELLS];
    int adjacentCellCount;

    /// <summary>
    /// Holds the centre cell plus its neighbours, at most 9 cells.
    /// </summary>
    WorldGridCell[] activeCells = new WorldGridCell[MAX_ACTIVE_CELLS];
    int activeCellCount;

    /// <summary>
    /// Sized 18 to hold up to 9 old active cells plus up to 9 new ones.
    /// </summary>
    WorldGridCell[] cellChangeBuffer = new WorldGridCell[MAX_ACTIVE_CELLS * 2];
    int cellChangeCount;

    /// <summary>
    /// Coord of the tracked position's cell at the last update.
    /// </summary>
    WorldGridCellCoord lastCoord = WorldGridCellCoord.origin;

    Vector3 center;
    Vector3 offset;

    public WorldGrid(WorldGridSettings settings) : this
    (
        settings.rows, 
        settings.columns, 
        settings.cellWidth, 
        settings.cellHeight,
        settings.center,
        settings.offset
    ) { }

    /// <summary>
    /// Create a <see cref="WorldGrid"/> instance
    /// </summary>
    /// <param name="rows">Amount of rows</param>
    /// <param name="columns">Amount of columns</param>
    /// <param name="cellWidth">Width of a cell.</param>
    /// <param name="cellHeight">Height of a cell.</param>
    public WorldGrid(int rows, int columns, float cellWidth, float cellHeight, Vector3 center, Vector3 offset)
    {
        this.rows = rows;
        this.columns = columns;
        // Example: 10 columns of width 4 give a worldWidth of 40.
        this.worldWidth = columns * cellWidth;
        this.worldHeight = rows * cellHeight;
        this.cellHeight = cellHeight;
        this.cellWidth = cellWidth;

        cells = new WorldGridCell[rows * columns];

        this.center = center;
        this.offset = offset;

        // Each cell stores its own coord, derived from its array index.
        for (int i = 0; i < cells.Length; i++)
        {
            cells[i] = new WorldGridCell(CoordFromIndex(i));
        }
    }

    /// <summary>
    /// Reset all the cells, their elements, and clear all references.
    /// </summary>
    public void Reset()
    {
        // Clears every cell's elements and flags. The cells themselves are kept.
        for (int i = 0; i < cells.Length; i++)
        {
            cells[i].Reset();
        }

        // The activeCells contents are left in place but ignored once the count is 0.
        activeCellCount = 0;
        lastCoord = new WorldGridCellCoord { r = int.MinValue, c = int.MinValue };
    }

    /// <summary>
    /// Gets a <see cref="WorldGridCell"/> at the specified <paramref name="coord"/>.
    /// </summary>
    /// <param name="coord"></param>
    /// <returns>A <see cref="WorldGridCell"/></returns>
    public WorldGridCell GetCellAt(WorldGridCellCoord coord)
    {
        return GetCellAt(coord.r, coord.c);
    }

    /// <summary>
    /// Gets a <see cref="WorldGridCell"/> at the specified <paramref name="row"/> and <paramref name="column"/>.
    /// </summary>
    /// <param name="row"></param>
    /// <param name="column"></param>
    /// <returns>A <see cref="WorldGridCell"/></returns>
    public WorldGridCell GetCellAt(int row, int column)
    {
        // No bounds check is made, so row and column must lie inside the grid.
        return cells[ToIndex(row, column)];
    }

    /// <summary>
    /// Gets a <see cref="WorldGridCell"/> at the specified <paramref name="index"/>.
    /// </summary>
    /// <param name="index"></param>
    /// <returns>A <see cref="WorldGridCell"/></returns>
    public WorldGridCell GetCellAt(int index)
    {
        return cells[index];
    }

    /// <summary>
    /// Update the player's position with the specified position.
    /// </summary>
    /// <param name="pos">The position to use to update the player's position.</param>
    public void UpdatePlayerPosition(Vector3 pos)
    {
        // The coord may lie outside the grid. Only in-range cells become active.
        var coord = FromPosition(pos);

        // If cell position changed
        if (!WorldGridCellCoord.Equals(coord, lastCoord))
        {
            // The buffer is refilled on every change of cell.
            cellChangeCount = 0;

            // For active cells
            for (int i = 0; i < activeCellCount; i++)
            {
                // Old cells are marked before new ones are computed, so a cell in both sets
                // carries both flags.
                activeCells[i].MarkDeactivate();
                cellChangeBuffer[cellChangeCount++] = activeCells[i];
            }

            // Update new cells to mark
            UpdateActiveCells(coord);

            for (int i = 0; i < activeCellCount; i++)
            {
                activeCells[i].MarkActivate();
                cellChangeBuffer[cellChangeCount++] = activeCells[i];
            }

            // Resolve all affected cells.
            for (int i = 0; i < cellChangeCount; i++)
            {
                // A cell marked both ways stays as it is, so elements in overlapping cells get no
                // callbacks. Cells listed twice resolve once, and the second pass finds no flags.
                cellChangeBuffer[i].Resolve();
            }
        }

        lastCoord = coord;
    }

    /// <summary>
    /// Update the specific <paramref name="element"/> position on the grid and update its cells.
    /// </summary>
    /// <param name="element"></param>
    public void UpdateElementPosition(IWorldGridCellElement element)
    {
        // The element must already be in a cell, because oldCell is used directly.
        var cellCoord = FromPosition(element.GetPosition());
        cellCoord.r = Mathf.Clamp(cellCoord.r, 0, rows - 1);
        cellCoord.c = Mathf.Clamp(cellCoord.c, 0, columns - 1);
        var currentCell = GetCellAt(cellCoord.r, cellCoord.c);

        var oldCell = element.cell;

        // If cell changed
        if (currentCell != oldCell)
        {
            oldCell.RemoveElement(element);
            currentCell.elements.Add(element);
            element.cell = currentCell;

            // These callbacks fire only when activity differs between the old and new cell.
            if (!oldCell.isActive && currentCell.isActive)
            {
                element.OnGridCellBecameActive();
            }

            if (oldCell.isActive && !currentCell.isActive)
            {
                element.OnGridCellBecameInactive();
            }
        }
    }

    /// <summary>
    /// First placement of an element. The cell notifies it of its current state.
    /// </summary>
    public void AddElement(IWorldGridCellElement element)
    {
        var cellCoord = FromPosition(element.GetPosition());
        cellCoord.r = Mathf.Clamp(cellCoord.r, 0, rows - 1);
        cellCoord.c = Mathf.Clamp(cellCoord.c, 0, columns - 1);
        var currentCell = GetCellAt(cellCoord.r, cellCoord.c);

        currentCell.AddElement(element);
    }

    /// <summary>
    /// Update the adjacent cells with the specified <paramref name="coord"/>.
    /// </summary>
    /// <param name="coord"></param>
    void UpdateAdjacentCells(WorldGridCellCoord coord)
    {
        adjacentCellCount = 0;

        // Out-of-range neighbours are skipped, so corner cell (0, 0) gets only 3.
        for (int i = 0; i < adjacents.Length; i++)
        {
            var target = coord + adjacents[i];
            if (target.c >= 0 && target.c < columns && target.r >= 0 && target.r < rows)
            {
                adjacentCells[adjacentCellCount++] = GetCellAt(target);
            }
        }
    }

    /// <summary>
    /// The 8 offsets around a cell, given as row then column.
    /// </summary>
    WorldGridCellCoord[] adjacents = new WorldGridCellCoord[]
    {
        new WorldGridCellCoord { r = -1, c = -1 },
        new WorldGridCellCoord { r = -1, c = 0 },
        new WorldGridCellCoord { r = -1, c = 1 },
        new WorldGridCellCoord { r = 0, c = -1 },
        new WorldGridCellCoord { r = 0, c = 1 },
        new WorldGridCellCoord { r = 1, c = -1 },
        new WorldGridCellCoord { r = 1, c = 0 },
        new WorldGridCellCoord { r = 1, c = 1 }
    };

    void UpdateActiveCells(WorldGridCellCoord coord)
    {
        activeCellCount = 0;

        // The centre cell counts only if it is inside the grid, but neighbours of an outside coord
        // may still be added. Example: row -1, column 2 activates row 0, columns 1 to 3.
        if (coord.c >= 0 && coord.c < columns && coord.r >= 0 && coord.r < rows)
        {
            activeCells[activeCellCount++] = GetCellAt(coord);
        }

        UpdateAdjacentCells(coord);

        for (int i = 0; i < adjacentCellCount; i++)
        {
            activeCells[activeCellCount++] = adjacentCells[i];
        }
    }

    /// <summary>
    /// Not clamped, unlike GridHelper. FloorToInt rounds down, so x -0.5 gives column -1. Example:
    /// center 0, offset (-10, -5), cells 4 by 2, position (3, 1) gives relative (13, 6), so column
    /// 3, row 3.
    /// </summary>
    WorldGridCellCoord FromPosition(Vector3 position)
    {
        Vector3 relativePosition = (position - center) - offset;

        return new WorldGridCellCoord
        {
            r = Mathf.FloorToInt(relativePosition.y / cellHeight),
            c = Mathf.FloorToInt(relativePosition.x / cellWidth)
        };
    }

    /// <summary>
    /// Example: row 2, column 3 with 5 columns gives 13.
    /// </summary>
    int ToIndex(int row, int column)
    {
        return (row * columns) + column;
    }

    /// <summary>
    /// Inverse of ToIndex: 13 with 5 columns gives row 2, column 3.
    /// </summary>
    WorldGridCellCoord CoordFromIndex(int index)
    {
        return new WorldGridCellCoord
        {
            r = index / columns,
            c = index % columns
        };
    }

    /// <summary>
    /// A 3 by 3 block: the centre cell and its 8 neighbours.
    /// </summary>
    const int MAX_ACTIVE_CELLS = 9;

    /// <summary>
    /// Draw a debugging grid that shows the structure of the World Grid.
    /// </summary>
    public void DrawDebugGrid()
    {
        // columns + 1 vertical lines bound the columns cells.
        for (int c = 0; c <= columns; c++)
        {
            // Vertical lines
            float x = (c * cellWidth) + offset.x;
            float y = (0 * cellHeight) + offset.y;
            Debug.DrawLine(new Vector3(x, y), new Vector3(x, y + (rows * cellHeight)), Color.white);
        }

        for (int r = 0; r <= rows; r++)
        {
            // Horizontal lines
            float x = (0 * cellWidth) + offset.x;
            float y = (r * cellHeight) + offset.y;
            Debug.DrawLine(new Vector3(x, y), new Vector3(x + (columns * cellWidth), y), Color.white);
        }

        // Active cells are outlined in green over the white grid.
        for(int i = 0; i < cells.Length; i++)
        {
            var cell = cells[i];
            if (!cell.isActive) { continue; }

            float x = ((float)cell.coords.c * cellWidth) + offset.x;
            float y = ((float)cell.coords.r * cellHeight) + offset.y;

            var color = Color.green;

            Debug.DrawLine(new Vector3(x, y), new Vector3(x + cellWidth, y), color);
            Debug.DrawLine(new Vector3(x, y), new Vector3(x, y + cellHeight), color);
            Debug.DrawLine(new Vector3(x + cellWidth, y), new Vector3(x + cellWidth, y + cellHeight), color);
            Debug.DrawLine(new Vector3(x, y + cellHeight), new Vector3(x + cellWidth, y + cellHeight), color);
        }
    }
}

/// <summary>
/// A cell within the <see cref="WorldGrid"/>.
/// </summary>
public class WorldGridCell
{
    /// <summary>
    /// Pending changes, applied together by Resolve.
    /// </summary>
    private bool toBeActivated = false;
    private bool toBeDeactivated = false;

    public bool isActive { get; private set; }
    public List<IWorldGridCellElement> elements { get { return _elements; } }
    public WorldGridCellCoord coords { get; private set; }

    List<IWorldGridCellElement> _elements = new List<IWorldGridCellElement>();

    public WorldGridCell(WorldGridCellCoord coords)
    {
        this.coords = coords;
    }

    /// <summary>
    /// Returns early when already active, so repeat calls send no callbacks.
    /// </summary>
    private void Activate()
    {
        if (isActive) { return; }

        isActive = true;

        // The count is read first, so elements added by callbacks are not visited.
        int count = _elements.Count;
        for (int i = 0; i < count; i++)
        {
            _elements[i].OnGridCellBecameActive();
        }
    }

    private void Deactivate()
    {
        if (!isActive) { return; }

        isActive = false;

        int count = _elements.Count;
        for (int i = 0; i < count; i++)
        {
            _elements[i].OnGridCellBecameInactive();
        }
    }

    /// <summary>
    /// The new element is told the cell's current state right away.
    /// </summary>
    public void AddElement(IWorldGridCellElement element)
    {
        element.cell = this;
        _elements.Add(element);

        if (isActive)
        {
            element.OnGridCellBecameActive();
        }
        else
        {
            element.OnGridCellBecameInactive();
        }
    }

    public void RemoveElement(IWorldGridCellElement element)
    {
        // List.Remove drops only the first match and does nothing if the element is absent. The
        // element's cell is cleared either way.
        _elements.Remove(element);
        element.cell = null;
    }

    /// <summary>
    /// Back references are cleared before the list is emptied.
    /// </summary>
    public void RemoveElements()
    {
        int count = _elements.Count;
        for (int i = 0; i < count; i++)
        {
            _elements[i].cell = null;
        }

        _elements.Clear();
    }

    public void MarkActivate()
    {
        toBeActivated = true;
    }

    public void MarkDeactivate()
    {
        toBeDeactivated = true;
    }

    /// <summary>
    /// Update the state of this cell and all its elements.
    /// </summary>
    public void Resolve()
    {
        // A cell marked both ways was active before and stays active.
        if (toBeActivated && toBeDeactivated)
        {
            // Ignore activation or deactivation, stay the same.

            toBeActivated = false;
            toBeDeactivated = false;
        }
        else
        {
            if (toBeDeactivated)
            {
                Deactivate();
                toBeDeactivated = false;
            }

            if (toBeActivated)
            {
                Activate();
                toBeActivated = false;
            }
        }
    }

    /// <summary>
    /// Elements are notified before removal, so they can still see their cell.
    /// </summary>
    public void Reset()
    {
        int count = _elements.Count;
        for (int i = 0; i < count; i++)
        {
            _elements[i].OnGridCellReset();
        }

        RemoveElements();

        toBeActivated = false;
        toBeDeactivated = false;
        // Flags and state are cleared without sending any activity callbacks.
        isActive = false;
    }
}
