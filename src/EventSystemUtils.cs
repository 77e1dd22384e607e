/*
 * Answers whether the pointer is over UI by raycasting from a screen point and checking for any
 * hit. The first overload uses the mouse position against every raycaster of the current
 * EventSystem. The second uses a given position against one canvas's GraphicRaycaster. Both return
 * false when no EventSystem exists.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class EventSystemUtils
{
	public static bool IsPointerOverUIObject()
	{
		if (null == EventSystem.current)
		{
			return false;
		}
		PointerEventData eventDataCurrentPosition = new PointerEventData(EventSystem.current);
		eventDataCurrentPosition.position = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
		// RaycastAll fills this list with hits from every active raycaster, so any UI element
		// under the mouse gives a count above zero.
		List<RaycastResult> results = new List<RaycastResult>();
		EventSystem.current.RaycastAll(eventDataCurrentPosition, results);
		return results.Count > 0;
	}
	
	public static bool IsPointerOverUIObject(Canvas canvas, Vector2 screenPosition)
	{
		if (null == EventSystem.current)
		{
			return false;
		}
		
		PointerEventData eventDataCurrentPosition = new PointerEventData(EventSystem.current);
		eventDataCurrentPosition.position = screenPosition;
		
		// Only this canvas's raycaster is queried, so UI on other canvases is ignored.
		GraphicRaycaster uiRaycaster = canvas.gameObject.GetComponent<GraphicRaycaster>();
		List<RaycastResult> results = new List<RaycastResult>();
		uiRaycaster.Raycast(eventDataCurrentPosition, results);
		
		return results.Count > 0;
	}
}
