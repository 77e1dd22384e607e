using DG.Tweening;
using UnityEngine;

public static class DOTweenExtensions
{
    /// <summary>
    /// Creates a bezier curve easer. P0 should always be 0 and p3 should always be 1.
    /// </summary>
    public static EaseFunction CubicBezier(float p0, float p1, float p2, float p3)
    {
        // Evaluates a one-dimensional cubic Bezier by repeated lerps; e.g. p=0,0,1,1 at t=0.5
        // gives 0.5.
        return (float time, float duration, float overshootOrAmplitude, float period) =>
        {
            // A duration of 0 gives a division by zero here.
            float t = time / duration;
            float ab = Mathf.Lerp(p0, p1, t);
            float bc = Mathf.Lerp(p1, p2, t);
            float cd = Mathf.Lerp(p2, p3, t);
            float abbc = Mathf.Lerp(ab, bc, t);
            float bccd = Mathf.Lerp(bc, cd, t);
            return Mathf.Lerp(abbc, bccd, t);
        };
    }
}
