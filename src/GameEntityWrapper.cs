/*
 * Adapts a game entity to the grid's cell element interface, and the grid reads its position. When
 * a cell becomes active or inactive, the entity gets the matching ToBeActivated or ToBeDeactivated
 * flag, but only if it is not already settled in that state. Destroy hands the wrapper back to its
 * owning pool.
 */
using UnityEngine;

/// <summary>
/// Wrapper for grid elements.
/// </summary>
public class GameEntityWrapper : IWorldGridCellElement
{
    public GameEntityWrapperPool pool;
    public WorldGridCell cell { get; set; }
    public bool isPooled = true;
    public GameEntity entity;

    public Vector3 GetPosition()
    {
        return entity.position.value;
    }

    public void OnGridCellBecameActive()
    {
        if (!entity.isActive || entity.isToBeDeactivated)
        {
            entity.isToBeActivated = true;
        }
    }

    public void OnGridCellBecameInactive()
    {
        if (entity.isToBeActivated || entity.isActive)
        {
            entity.isToBeDeactivated = true;
        }
    }

    public void OnGridCellReset() { }

    public void Destroy()
    {
        pool.ReturnInstance(this);
    }
}
