// Stand-in for the Debug Drawing Extension: gizmo drawing, which headless has nowhere to draw.
using UnityEngine;

public static class DebugExtension
{
    public static void DrawCircle(Vector3 position, Vector3 up, Color color, float radius)
    {
    }
}
