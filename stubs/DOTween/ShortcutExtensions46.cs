// Stand-in for DOTween (DG.Tweening): shortcut tweens on the UI components.
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class ShortcutExtensions46
    {
        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
        {
            return DOTween.Make(() => target.alpha, v => target.alpha = v, endValue, duration, Lerp.Float, target);
        }

        public static Tweener DOFade(this Graphic target, float endValue, float duration)
        {
            return DOTween.Make(() => target.color.a, v => { var c = target.color; c.a = v; target.color = c; }, endValue, duration, Lerp.Float, target);
        }

        public static Tweener DOColor(this Graphic target, Color endValue, float duration)
        {
            return DOTween.Make(() => target.color, v => target.color = v, endValue, duration, Lerp.Color, target);
        }

        public static Tweener DOBlendableColor(this Graphic target, Color endValue, float duration)
        {
            return ShortcutExtensions.Blendable(() => target.color, v => target.color = v, endValue, duration, target);
        }

        public static Tweener DOFillAmount(this Image target, float endValue, float duration)
        {
            return DOTween.Make(() => target.fillAmount, v => target.fillAmount = v, endValue, duration, Lerp.Float, target);
        }

        public static Tweener DOAnchorPosX(this RectTransform target, float endValue, float duration, bool snapping = false)
        {
            // snapping is ignored by every tween in this class that takes it, where DOTween would
            // round the values to whole numbers.
            return DOTween.Make(() => target.anchoredPosition.x, v => { var p = target.anchoredPosition; p.x = v; target.anchoredPosition = p; }, endValue, duration, Lerp.Float, target);
        }

        public static Tweener DOAnchorPosY(this RectTransform target, float endValue, float duration, bool snapping = false)
        {
            return DOTween.Make(() => target.anchoredPosition.y, v => { var p = target.anchoredPosition; p.y = v; target.anchoredPosition = p; }, endValue, duration, Lerp.Float, target);
        }

        /// <summary>Punches the anchored position towards the given amount and back, ending where it began.</summary>
        public static Tweener DOPunchAnchorPos(this RectTransform target, Vector2 punch, float duration, int vibrato = 10, float elasticity = 1f, bool snapping = false)
        {
            Vector2 start = new Vector2(0, 0);
            // This reuses ShortcutExtensions.Punch, so elasticity scales the swing instead of
            // setting DOTween's overshoot past the start.
            return DOTween.Make(() => { start = target.anchoredPosition; return 0f; },
                f => target.anchoredPosition = Lerp.Vector2(start, new Vector2(start.x + punch.x, start.y + punch.y), ShortcutExtensions.Punch(f, vibrato, elasticity)),
                1f, duration, Lerp.Float, target);
        }

        public static Tweener DOSizeDelta(this RectTransform target, Vector2 endValue, float duration, bool snapping = false)
        {
            return DOTween.Make(() => target.sizeDelta, v => target.sizeDelta = v, endValue, duration, Lerp.Vector2, target);
        }

        public static Tweener DOVerticalNormalizedPos(this ScrollRect target, float endValue, float duration, bool snapping = false)
        {
            return DOTween.Make(() => target.verticalNormalizedPosition, v => target.verticalNormalizedPosition = v, endValue, duration, Lerp.Float, target);
        }
    }
}
