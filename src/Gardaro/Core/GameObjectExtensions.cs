/*
 * Assigns a layer to a GameObject and, recursively, to all its descendants.
 */
using UnityEngine;

namespace Gardaro.Core {
  public static class GameObjectExtensions {
    public static void SetLayerRecursively(this GameObject gameObject, int layer) {
      gameObject.layer = layer;
      foreach (Transform child in gameObject.transform) {
        child.gameObject.SetLayerRecursively(layer);
      }
    }
  }
}
