/*
 * Runs once at start to give child world sprites and sorting groups a sorting order from their y
 * position, and to tilt world and cloud sprites toward the camera.
 */
using UnityEngine;
using UnityEngine.Rendering;

using Com.LuisPedroFonseca.ProCamera2D;
using CatQuest;

public class SortWorldObjects : MonoBehaviour
{
	void Start()
	{
		// apply sorting order to all children sprite renderers
		foreach (var sr in gameObject.GetComponentsInChildren<SpriteRenderer>())
		{
			if (sr.sortingLayerID == Constants.SortingLayer.World || sr.sortingLayerID == Constants.SortingLayer.Clouds)
			{
				sr.sortingOrder = Formula.GetSortingOrder(sr.transform.position.y);
				var eulerAngle = sr.transform.eulerAngles;
				// Only x is replaced, so each sprite keeps its own y and z rotation.
				eulerAngle.x = ProCamera2D.Instance.GameCamera.transform.localEulerAngles.x;
				sr.transform.eulerAngles = eulerAngle;
			}
		}

		// apply sorting order to all children sorting groups
		foreach (var sg in gameObject.GetComponentsInChildren<SortingGroup>())
		{
			if (sg.sortingLayerID == Constants.SortingLayer.World)
			{
				sg.sortingOrder = Formula.GetSortingOrder(sg.transform.position.y);
			}
		}
	}
}
