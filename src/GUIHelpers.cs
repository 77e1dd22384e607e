using UnityEngine;

/// <summary>
/// Layout helpers for immediate-mode GUI.
/// </summary>
public static class GUIHelpers
{
    public enum Alignment
    {
        TOPLEFT,
        TOPRIGHT,
        BOTTOMLEFT,
        BOTTOMRIGHT,
    }

    /// <summary>
    /// A width by height rect in the given corner of the screen.
    /// </summary>
    public static Rect AlignRect(int width, int height, Alignment alignment)
    {
        bool right = alignment == Alignment.TOPRIGHT || alignment == Alignment.BOTTOMRIGHT;
        bool bottom = alignment == Alignment.BOTTOMLEFT || alignment == Alignment.BOTTOMRIGHT;
        float x = right ? Screen.width - width : 0;
        float y = bottom ? Screen.height - height : 0;
        return new Rect(x, y, width, height);
    }
}
