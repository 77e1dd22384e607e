// Stand-in for DOTween (DG.Tweening): shortcut tweens on engine components, and DOKill.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        private static readonly System.Random shakeRandom = new System.Random();

        /// <summary>Kills the tweens that target this component; returns how many.</summary>
        public static int DOKill(this Component target, bool complete = false)
        {
            return DOTween.Kill(target, complete);
        }

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            // snapping is ignored here and in the other methods of this class that take it, while
            // DOTween rounds the tweened values to whole numbers when it is true.
            return DOTween.Make(() => target.position, v => target.position = v, endValue, duration, Lerp.Vector3, target);
        }

        public static Tweener DOMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return DOTween.Make(() => target.position.y, v => { var p = target.position; p.y = v; target.position = p; }, endValue, duration, Lerp.Float, target);
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return DOTween.Make(() => target.localPosition, v => target.localPosition = v, endValue, duration, Lerp.Vector3, target);
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return DOTween.Make(() => target.localPosition.y, v => { var p = target.localPosition; p.y = v; target.localPosition = p; }, endValue, duration, Lerp.Float, target);
        }

        public static Tweener DOLocalMoveZ(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return DOTween.Make(() => target.localPosition.z, v => { var p = target.localPosition; p.z = v; target.localPosition = p; }, endValue, duration, Lerp.Float, target);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.Make(() => target.localScale, v => target.localScale = v, endValue, duration, Lerp.Vector3, target);
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        public static Tweener DOScaleX(this Transform target, float endValue, float duration)
        {
            return DOTween.Make(() => target.localScale.x, v => { var s = target.localScale; s.x = v; target.localScale = s; }, endValue, duration, Lerp.Float, target);
        }

        public static Tweener DOScaleY(this Transform target, float endValue, float duration)
        {
            return DOTween.Make(() => target.localScale.y, v => { var s = target.localScale; s.y = v; target.localScale = s; }, endValue, duration, Lerp.Float, target);
        }

        /// <summary>Adds a change to the scale over time, so it blends with other tweens of the scale.</summary>
        public static Tweener DOBlendableScaleBy(this Transform target, Vector3 byValue, float duration)
        {
            Vector3 applied = new Vector3(0, 0, 0);
            return DOTween.Make(() => new Vector3(0, 0, 0), v =>
            {
                var s = target.localScale;
                target.localScale = new Vector3(s.x + v.x - applied.x, s.y + v.y - applied.y, s.z + v.z - applied.z);
                applied = v;
            }, byValue, duration, Lerp.Vector3, target);
        }

        /// <summary>Rotates the local Euler angles the short way round each axis.</summary>
        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            // mode is ignored, so every axis always takes the short way round per Euler angle;
            // DOTween's FastBeyond360 and the other modes can turn further, and its Fast mode goes
            // through quaternions instead.
            Vector3 start = new Vector3(0, 0, 0);
            Vector3 end = endValue;
            var t = DOTween.Make(() =>
            {
                start = target.localEulerAngles;
                end = new Vector3(start.x + DeltaAngle(start.x, endValue.x), start.y + DeltaAngle(start.y, endValue.y), start.z + DeltaAngle(start.z, endValue.z));
                return 0f;
            }, f => target.localEulerAngles = Lerp.Vector3(start, end, f), 1f, duration, Lerp.Float, target);
            return t;
        }

        private static float DeltaAngle(float from, float to)
        {
            float d = (to - from) % 360f;
            if (d > 180f) d -= 360f;
            if (d < -180f) d += 360f;
            return d;
        }

        /// <summary>Punches the scale towards the given amount and back, vibrating, ending where it began.</summary>
        public static Tweener DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f)
        {
            Vector3 start = new Vector3(0, 0, 0);
            return DOTween.Make(() => { start = target.localScale; return 0f; },
                f => target.localScale = Lerp.Vector3(start, new Vector3(start.x + punch.x, start.y + punch.y, start.z + punch.z), Punch(f, vibrato, elasticity)),
                1f, duration, Lerp.Float, target);
        }

        /// <summary>
        /// elasticity here only scales the swing, never below 0.1, and the sine always swings past
        /// the start; in DOTween elasticity sets how far the bounce goes beyond the start, with 0
        /// keeping it between start and punch.
        /// </summary>
        internal static float Punch(float f, int vibrato, float elasticity)
        {
            if (f <= 0f || f >= 1f) return 0f;
            return (float)(Math.Sin(f * Math.PI * Math.Max(1, vibrato)) * (1f - f)) * Math.Max(0.1f, elasticity);
        }

        /// <summary>Shakes the position by random offsets that fade out, ending where it began.</summary>
        public static Tweener DOShakePosition(this Transform target, float duration, Vector3 strength, int vibrato = 10, float randomness = 90f, bool snapping = false, bool fadeOut = true)
        {
            // vibrato, randomness and snapping are ignored: each update picks a fresh random
            // offset on every axis, unlike DOTween, which shakes a set number of times with
            // directions varied within randomness degrees.
            Vector3 start = new Vector3(0, 0, 0);
            return DOTween.Make(() => { start = target.localPosition; return 0f; }, f =>
            {
                float k = f >= 1f ? 0f : (fadeOut ? 1f - f : 1f);
                target.localPosition = new Vector3(
                    start.x + strength.x * k * (float)(shakeRandom.NextDouble() * 2 - 1),
                    start.y + strength.y * k * (float)(shakeRandom.NextDouble() * 2 - 1),
                    start.z + strength.z * k * (float)(shakeRandom.NextDouble() * 2 - 1));
            }, 1f, duration, Lerp.Float, target).SetEase(Ease.Linear);
        }

        /// <summary>Moves along the waypoints in straight lines at an even speed.</summary>
        public static Tweener DOPath(this Transform target, Vector3[] path, float duration, PathType pathType = PathType.Linear, PathMode pathMode = PathMode.Ignore)
        {
            // pathType and pathMode are ignored, so a CatmullRom path still moves along straight
            // segments, where DOTween would curve through the waypoints.
            Vector3[] points = null;
            float[] lengths = null;
            float total = 0f;
            return DOTween.Make(() =>
            {
                points = new Vector3[path.Length + 1];
                points[0] = target.position;
                Array.Copy(path, 0, points, 1, path.Length);
                lengths = new float[points.Length];
                total = 0f;
                for (int i = 1; i < points.Length; i++)
                {
                    var a = points[i - 1];
                    var b = points[i];
                    total += (float)Math.Sqrt((b.x - a.x) * (b.x - a.x) + (b.y - a.y) * (b.y - a.y) + (b.z - a.z) * (b.z - a.z));
                    lengths[i] = total;
                }
                return 0f;
            }, f =>
            {
                if (points.Length == 1 || total <= 0f)
                {
                    target.position = points[points.Length - 1];
                    return;
                }
                float d = Math.Max(0f, Math.Min(1f, f)) * total;
                int i = 1;
                while (i < points.Length - 1 && lengths[i] < d) i++;
                float seg = lengths[i] - lengths[i - 1];
                target.position = Lerp.Vector3(points[i - 1], points[i], seg <= 0f ? 1f : (d - lengths[i - 1]) / seg);
            }, 1f, duration, Lerp.Float, target);
        }

        public static Tweener DOMove(this Rigidbody2D target, Vector2 endValue, float duration, bool snapping = false)
        {
            return DOTween.Make(() => target.position, v => target.MovePosition(v), endValue, duration, Lerp.Vector2, target);
        }

        public static Tweener DOFieldOfView(this Camera target, float endValue, float duration)
        {
            return DOTween.Make(() => target.fieldOfView, v => target.fieldOfView = v, endValue, duration, Lerp.Float, target);
        }

        public static Tweener DOFade(this SpriteRenderer target, float endValue, float duration)
        {
            return DOTween.Make(() => target.color.a, v => { var c = target.color; c.a = v; target.color = c; }, endValue, duration, Lerp.Float, target);
        }

        public static Tweener DOColor(this SpriteRenderer target, Color endValue, float duration)
        {
            return DOTween.Make(() => target.color, v => target.color = v, endValue, duration, Lerp.Color, target);
        }

        /// <summary>Adds a change to the colour over time, so it blends with other tweens of the colour.</summary>
        public static Tweener DOBlendableColor(this SpriteRenderer target, Color endValue, float duration)
        {
            return Blendable(() => target.color, v => target.color = v, endValue, duration, target);
        }

        internal static Tweener Blendable(Func<Color> get, Action<Color> set, Color endValue, float duration, object target)
        {
            Color applied = new Color(0, 0, 0, 0);
            Color by = new Color(0, 0, 0, 0);
            return DOTween.Make(() =>
            {
                var s = get();
                by = new Color(endValue.r - s.r, endValue.g - s.g, endValue.b - s.b, endValue.a - s.a);
                return 0f;
            }, f =>
            {
                var v = Lerp.Color(new Color(0, 0, 0, 0), by, f);
                var c = get();
                set(new Color(c.r + v.r - applied.r, c.g + v.g - applied.g, c.b + v.b - applied.b, c.a + v.a - applied.a));
                applied = v;
            }, 1f, duration, Lerp.Float, target);
        }

        public static Tweener DOFade(this AudioSource target, float endValue, float duration)
        {
            return DOTween.Make(() => target.volume, v => target.volume = v, endValue, duration, Lerp.Float, target);
        }
    }
}
