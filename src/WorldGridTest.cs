/*
 * Test harness that builds a WorldGrid from a preset and registers the listed elements. Each frame
 * it feeds the grid the player position and every element position, then draws the grid's debug
 * view.
 */
using System.Collections.Generic;
using UnityEngine;
using CatQuest.Data;

public class WorldGridTest : MonoBehaviour
{
    public WorldGridPreset preset;
    public Transform playerTransform;
    public List<WorldGridTestElement> elements;

    private WorldGrid grid;
    private WorldGridTestSystem system;

    void Awake()
    {
        // Copies the six layout values from the preset into runtime settings.
        WorldGridSettings settings = new WorldGridSettings()
        {
            rows = preset.rows,
            columns = preset.columns,
            cellWidth = preset.cellWidth,
            cellHeight = preset.cellHeight,
            center = preset.center,
            offset = preset.offset
        };

        grid = new WorldGrid(settings);

        foreach(WorldGridTestElement element in elements)
		{
            grid.AddElement(element);
		}

        system = new WorldGridTestSystem(Contexts.sharedInstance);
        system.Initialize();
    }

    // Update is called once per frame
    void Update()
    {
        grid.UpdatePlayerPosition(playerTransform.position);
        foreach (WorldGridTestElement element in elements)
        {
            grid.UpdateElementPosition(element);
        }
        grid.DrawDebugGrid();
    }

	/// <summary>
	/// Empty Feature whose constructor ignores the contexts passed in and adds no systems.
	/// </summary>
	public class WorldGridTestSystem : Feature
    {
        public WorldGridTestSystem(Contexts contexts)
        {
        }
    }
}
