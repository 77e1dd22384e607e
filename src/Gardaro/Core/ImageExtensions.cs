/*
 * Reads or replaces only the alpha of a UI colour; SetAlpha accepts any Graphic, GetAlpha only an
 * Image.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Gardaro.Core {
  public static class ImageExtensions {
    public static float GetAlpha(this Image img) {
      return img.color.a;
    }

    public static void SetAlpha(this Graphic graphic, float a) {
      Color color = graphic.color;
      graphic.color = new Color (color.r, color.g, color.b, a);
    }
  }
}
