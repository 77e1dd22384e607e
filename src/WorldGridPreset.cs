using UnityEngine;

/// <summary>
/// Geometry of the world streaming grid: rows by columns of cells, placed from center plus offset.
/// </summary>
public class WorldGridPreset : ScriptableObject
{
    public int rows;
    public int columns;
    public float cellWidth;
    public float cellHeight;
    public Vector3 center;
    public Vector3 offset;
}
