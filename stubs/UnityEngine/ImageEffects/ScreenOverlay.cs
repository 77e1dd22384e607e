// Stand-in for Unity's Standard Assets image effects (headless): the screen overlay effect, a blank placeholder.
namespace UnityStandardAssets.ImageEffects {
    public class PostEffectsBase : UnityEngine.MonoBehaviour { }

    public class ScreenOverlay : PostEffectsBase {
        public enum OverlayBlendMode { Additive = 0, ScreenBlend = 1, Multiply = 2, Overlay = 3, AlphaBlend = 4 }

        public OverlayBlendMode blendMode = OverlayBlendMode.Overlay;
        public float intensity = 1f;
        public UnityEngine.Texture2D texture;
    }
}
