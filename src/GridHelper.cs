using CatQuest.Data;
using UnityEngine;

public static class GridHelper
{
    /// <summary>
    /// Example: with 4 columns, cellWidth 2 and zero center and offset, x 5 gives column 2.
    /// </summary>
    public static Vector2Int GetCellCoords(Vector3 position, WorldGridPreset grid)
    {
        // Calculate the position relative to the center by subtracting the origin position
        Vector3 relativePosition = (position - grid.center) - grid.offset;

        // Clamping keeps results in 0..columns-1 and 0..rows-1, with both ends included.
        relativePosition.x = Mathf.Clamp(relativePosition.x, 0, grid.columns * grid.cellWidth);
        relativePosition.y = Mathf.Clamp(relativePosition.y, 0, grid.rows * grid.cellHeight);

        // Simple distance / cell width formula
        int column = Mathf.Clamp(Mathf.FloorToInt(relativePosition.x / grid.cellWidth), 0, grid.columns - 1);
        int row = Mathf.Clamp(Mathf.FloorToInt(relativePosition.y / grid.cellHeight), 0, grid.rows - 1);

        return new Vector2Int(column, row);
    }

    /// <summary>
    /// Row-major inverse: index 9 with 4 columns gives column 1, row 2.
    /// </summary>
    public static Vector2Int GetCellCoords(int index, WorldGridPreset grid)
    {
        return new Vector2Int(index % grid.columns, index / grid.columns);
    }

    /// <summary>
    /// Row-major: column 1, row 2 with 4 columns gives 9.
    /// </summary>
    public static int GetCellIndex(int x, int y, WorldGridPreset grid)
    {
        return (y * grid.columns) + x;
    }

    public static int GetCellIndex(Vector3 position, WorldGridPreset grid)
    {
        Vector2Int cellCoord = GetCellCoords(position, grid);
        return GetCellIndex(cellCoord.x, cellCoord.y, grid);
    }
}
