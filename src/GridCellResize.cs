/*
 * Scales a GridLayoutGroup's cells to fit its rect for a fixed number of columns and rows while
 * keeping the desired cell aspect ratio. Any leftover width and height goes into the spacing. Runs
 * on enable or when Resize is called.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(GridLayoutGroup))]
public class GridCellResize : MonoBehaviour
{
	public int columns = 4;
	public int rows = 3;

	public float cellDesiredX;
	public float cellDesiredY;
	public float spacingX;
	public float spacingY;

	void OnEnable()
	{
		Resize();
	}

	public void Resize()
	{
		var glp = GetComponent<GridLayoutGroup>();
		var rt = GetComponent<RectTransform>();

		float xMod = rt.rect.width / (columns * cellDesiredX + (columns - 1) * spacingX);
		float yMod = rt.rect.height / (rows * cellDesiredY + (rows - 1) * spacingY);

		Vector2 sizeOfCells = new Vector2(xMod * cellDesiredX, yMod * cellDesiredY);

		float desiredCellRatio = cellDesiredX / cellDesiredY;
		float actualCellRatio = sizeOfCells.x / sizeOfCells.y;

		// The smaller stretch wins so the ratio holds. For example, a desired 100x50 stretched to
		// 120x80 compares ratio 2 with 1.5, so the height becomes 120 / 2 = 60.
		if (desiredCellRatio > actualCellRatio)
		{
			sizeOfCells.y = sizeOfCells.x / desiredCellRatio;
		}
		else
		{
			sizeOfCells.x = sizeOfCells.y * desiredCellRatio;
		}

		float remainderWidth = rt.rect.width - (sizeOfCells.x * columns);
		float remainderHeight = rt.rect.height - (sizeOfCells.y * rows);

		glp.cellSize = sizeOfCells;
		glp.spacing = new Vector2(remainderWidth / (columns - 1), remainderHeight / (rows - 1));
	}
}
