using UnityEngine;

/// <summary>
/// An object placed in a cell of the world grid, told when its cell becomes active, inactive or
/// is reset.
/// </summary>
public interface IWorldGridCellElement
{
    WorldGridCell cell { get; set; }
    Vector3 GetPosition();
    void OnGridCellBecameActive();
    void OnGridCellBecameInactive();
    void OnGridCellReset();
}
