/*
 * Builds a layer bitmask by OR-ing one bit per layer and skipping -1; layers 0 and 3 give 9.
 */
namespace Gardaro.Core {
  public class MaskUtility {
    public static int GetMask(params int[] layers) {
      int mask = 0;

      for(int i = 0; i < layers.Length; ++i) {
        int layer = layers[i];

        if(layer != -1) {
          mask |= 1 << layer;
        }
      }

      return mask;
    }
  }
}
