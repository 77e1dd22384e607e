// Stand-in for DOTween (DG.Tweening): ease curves.
using System;

namespace DG.Tweening
{
    /// <summary>
    /// Only a subset of DOTween's eases, and there is no leading Unset member, so the numeric
    /// values of these names differ from those in DOTween's Ease.
    /// </summary>
    public enum Ease
    {
        Linear,
        InSine, OutSine, InOutSine,
        InQuad, OutQuad,
        InCubic, OutCubic, InOutCubic,
        InQuint,
        InExpo, OutExpo, InOutExpo,
        InOutCirc,
        InOutElastic,
        OutBack
    }

    internal static class Easing
    {
        /// <summary>Eased value of a fraction t in 0..1.</summary>
        internal static float Evaluate(Ease ease, float t)
        {
            double x = t;
            const double c1 = 1.70158;
            switch (ease)
            {
                case Ease.InSine: return (float)(1 - Math.Cos(x * Math.PI / 2));
                case Ease.OutSine: return (float)Math.Sin(x * Math.PI / 2);
                case Ease.InOutSine: return (float)(-(Math.Cos(Math.PI * x) - 1) / 2);
                case Ease.InQuad: return (float)(x * x);
                case Ease.OutQuad: return (float)(1 - (1 - x) * (1 - x));
                case Ease.InCubic: return (float)(x * x * x);
                case Ease.OutCubic: return (float)(1 - Math.Pow(1 - x, 3));
                case Ease.InOutCubic: return (float)(x < 0.5 ? 4 * x * x * x : 1 - Math.Pow(-2 * x + 2, 3) / 2);
                case Ease.InQuint: return (float)Math.Pow(x, 5);
                case Ease.InExpo: return x <= 0 ? 0f : (float)Math.Pow(2, 10 * x - 10);
                case Ease.OutExpo: return x >= 1 ? 1f : (float)(1 - Math.Pow(2, -10 * x));
                case Ease.InOutExpo:
                    if (x <= 0) return 0f;
                    if (x >= 1) return 1f;
                    return (float)(x < 0.5 ? Math.Pow(2, 20 * x - 10) / 2 : (2 - Math.Pow(2, -20 * x + 10)) / 2);
                case Ease.InOutCirc:
                    return (float)(x < 0.5 ? (1 - Math.Sqrt(1 - Math.Pow(2 * x, 2))) / 2 : (Math.Sqrt(1 - Math.Pow(-2 * x + 2, 2)) + 1) / 2);
                case Ease.InOutElastic:
                {
                    if (x <= 0) return 0f;
                    if (x >= 1) return 1f;
                    double c5 = 2 * Math.PI / 4.5;
                    return (float)(x < 0.5
                        ? -(Math.Pow(2, 20 * x - 10) * Math.Sin((20 * x - 11.125) * c5)) / 2
                        : Math.Pow(2, -20 * x + 10) * Math.Sin((20 * x - 11.125) * c5) / 2 + 1);
                }
                case Ease.OutBack: return (float)(1 + (c1 + 1) * Math.Pow(x - 1, 3) + c1 * Math.Pow(x - 1, 2));
                default: return t;
            }
        }
    }
}
