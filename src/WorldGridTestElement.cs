/*
 * Test grid element that reports its transform position and tracks whether its cell is active,
 * drawing a gizmo circle that is blue when active and red otherwise.
 */
using UnityEngine;

public class WorldGridTestElement : MonoBehaviour, IWorldGridCellElement
{
    private bool isActive;

    public WorldGridCell cell { get; set; }

	public Vector3 GetPosition()
	{
		return this.transform.position;
	}

    public void OnGridCellBecameActive()
	{
		isActive = true;
	}

    public void OnGridCellBecameInactive()
    {
		isActive = false;
    }

    public void OnGridCellReset()
	{
		return;
	}

	void OnDrawGizmos()
	{
		DebugExtension.DrawCircle(transform.position, Vector3.back, isActive ? Color.blue : Color.red, 1.0f);
	}
}
