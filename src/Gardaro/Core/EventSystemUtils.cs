/*
 * Tells whether a screen point is over UI by raycasting through Unity's event system. The
 * parameterless overload uses the mouse position and all raycasters of the current EventSystem.
 * The other overload uses a given point and only the GraphicRaycaster on the given canvas. Both
 * return false when there is no current EventSystem, and any single hit counts as over UI.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Collections.Generic;

namespace Gardaro.Core {
  public static class EventSystemUtils {
    public static bool IsPointerOverUIObject() {
      if(null == EventSystem.current) return false;

      PointerEventData pointerData = new PointerEventData(EventSystem.current);
      pointerData.position = new Vector2(Input.mousePosition.x, Input.mousePosition.y);

      List<RaycastResult> results = new List<RaycastResult>();
      EventSystem.current.RaycastAll(pointerData, results);

      return results.Count > 0;
    }

    public static bool IsPointerOverUIObject(Canvas canvas, Vector2 screenPosition) {
        if(null == EventSystem.current) return false;

        PointerEventData pointerData = new PointerEventData(EventSystem.current);
        pointerData.position = screenPosition;

        GraphicRaycaster raycaster = canvas.gameObject.GetComponent<GraphicRaycaster>();
        List<RaycastResult> results = new List<RaycastResult>();
        raycaster.Raycast(pointerData, results);

        return results.Count > 0;
    }
  }
}
