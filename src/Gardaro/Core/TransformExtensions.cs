/*
 * Replaces one axis of a transform's local position and keeps the other two. Each method copies
 * localPosition, edits one component and writes the copy back, because Vector3 is a struct
 * returned by value.
 */
using UnityEngine;

namespace Gardaro.Core {
  public static class TransformExtensions {
    public static void SetLocalX(this Transform transform, float value) {
      Vector3 pos = transform.localPosition;
      pos.x = value;
      transform.localPosition = pos;
    }
    public static void SetLocalY(this Transform transform, float value) {
      Vector3 pos = transform.localPosition;
      pos.y = value;
      transform.localPosition = pos;
    }
    public static void SetLocalZ(this Transform transform, float value) {
      Vector3 pos = transform.localPosition;
      pos.z = value;
      transform.localPosition = pos;
    }
  }
}
