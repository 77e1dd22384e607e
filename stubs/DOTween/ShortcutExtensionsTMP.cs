// Stand-in for DOTween Pro (DG.Tweening): shortcut tweens on TextMeshPro texts.
using System;
using TMPro;
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensionsTMP
    {
        public static Tweener DOFade(this TMP_Text target, float endValue, float duration)
        {
            return DOTween.Make(() => target.alpha, v => target.alpha = v, endValue, duration, Lerp.Float, target);
        }

        public static Tweener DOColor(this TMP_Text target, Color endValue, float duration)
        {
            return DOTween.Make(() => target.color, v => target.color = v, endValue, duration, Lerp.Color, target);
        }

        public static Tweener DOBlendableColor(this TMP_Text target, Color endValue, float duration)
        {
            return ShortcutExtensions.Blendable(() => target.color, v => target.color = v, endValue, duration, target);
        }

        public static Tweener DOScale(this TMP_Text target, float endValue, float duration)
        {
            var t = target.transform.DOScale(endValue, duration);
            t.target = target;
            return t;
        }

        public static Tweener DOFontSize(this TMP_Text target, float endValue, float duration)
        {
            return DOTween.Make(() => target.fontSize, v => target.fontSize = v, endValue, duration, Lerp.Float, target);
        }

        public static Tweener DOMaxVisibleCharacters(this TMP_Text target, int endValue, float duration)
        {
            return DOTween.Make(() => target.maxVisibleCharacters, v => target.maxVisibleCharacters = v, endValue, duration,
                (a, b, f) => (int)Math.Round(a + (b - a) * f), target);
        }

        /// <summary>Types the new text over the old one, character by character (rich-text tags shown whole).</summary>
        public static Tweener DOText(this TMP_Text target, string endValue, float duration, bool richTextEnabled = true)
        {
            // There is no scramble mode here, unlike DOTween Pro's DOText, which can fill the
            // untyped places with random characters.
            string start = string.Empty;
            return DOTween.Make(() => { start = target.text ?? string.Empty; return 0f; }, f =>
            {
                int n = (int)Math.Round(endValue.Length * Math.Max(0f, Math.Min(1f, f)));
                if (richTextEnabled)
                {
                    int open = endValue.LastIndexOf('<', Math.Max(0, n - 1));
                    if (n > 0 && open >= 0 && endValue.IndexOf('>', open) >= n) n = endValue.IndexOf('>', open) + 1;
                }
                // The old text left after the typed part shrinks to nothing by the end.
                int tailEnd = Math.Min(start.Length, (int)Math.Round(start.Length + (endValue.Length - start.Length) * Math.Min(1f, f)));
                target.text = endValue.Substring(0, n) + (n < tailEnd ? start.Substring(n, tailEnd - n) : string.Empty);
            }, 1f, duration, Lerp.Float, target);
        }
    }
}
