/*
 * Builds the world grid once from the mobile preset and publishes it as a world grid unique
 * component, along with layer 0 and a 512-wrapper pool. Each frame it then feeds the grid a player
 * position and refreshes the cell of every moving grid element. Initialize must run before
 * Execute, since Execute uses the grid, pool and group that Initialize creates.
 */
using Entitas;
using UnityEngine;

/// <summary>
/// System for managing the WorldGrid's state.
/// </summary>
public class CQ1GridSystem : IInitializeSystem, IExecuteSystem
{
    Contexts contexts;
    WorldGrid grid;
    IGroup<GameEntity> gridElements;
    GameEntityWrapperPool wrapperPoolReference;
    /// <summary>
    /// Passes through right, up and the origin, so it is the z = 0 plane.
    /// </summary>
    Plane worldPlane = new Plane(Vector3.right, Vector3.up, Vector3.zero);

    public CQ1GridSystem(Contexts contexts)
    {
        this.contexts = contexts;
    }

    public void Initialize()
    {
        var preset = contexts.config.gameConfig.value.worldGridPresets.mobileWorldGridPreset;

        grid = new WorldGrid(
            new WorldGridSettings
            {
                rows = preset.rows,
                columns = preset.columns,
                cellWidth = preset.cellWidth,
                cellHeight = preset.cellHeight,
                center = preset.center,
                offset = preset.offset,
            }
        );

        contexts.worldGrid.SetCQ1Grid(grid);
        contexts.worldGrid.SetGridLayer(0);
        contexts.worldGrid.SetCQ1GameEntityWrapperPool(new GameEntityWrapperPool(512));

        // Cache just in case
        wrapperPoolReference = contexts.worldGrid.cQ1GameEntityWrapperPool.value;

        gridElements = contexts.game.GetGroup(GameMatcher.AllOf(GameMatcher.GridElement, GameMatcher.MovingGridElement));
    }

    public void Execute()
    {
        // Only the component's presence matters; the player position then comes from where the
        // camera's screen-center ray meets the z = 0 plane.
        if (contexts.worldGrid.hasWorldGridActivePosition)
        {
            var activePositionViewport = Com.LuisPedroFonseca.ProCamera2D.ProCamera2D.Instance.GameCamera.ViewportPointToRay(new Vector3(0.5f, 0.5f));
            worldPlane.Raycast(activePositionViewport, out var distance);

            grid.UpdatePlayerPosition(activePositionViewport.GetPoint(distance));
        }
        else
        {
            grid.UpdatePlayerPosition(Com.LuisPedroFonseca.ProCamera2D.ProCamera2D.Instance.TargetsMidPoint);
        }

        foreach (var entity in gridElements)
        {
            var wrapper = wrapperPoolReference.GetWrapper(entity);
            grid.UpdateElementPosition(wrapper);
        }
    }
}
