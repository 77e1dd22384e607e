/*
 * Holds the shared tuning fields for the combat text animations; each subclass builds its own
 * tween sequence from them.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;

public abstract class CombatTextAnimation: ScriptableObject {
    public float horizontalOffset;
    public float horizontalVariance;
    public float verticalOffset;
    public float verticalVariance;
    public float scrollHeight;
    public float fadeDuration;
    public float duration;

    public TMP_FontAsset font;
    public float fontSize;
    public TMP_ColorGradient color;
    public float endFontSize;
    public float characterSpacing;

    public abstract Sequence PlaySequence(CombatTextBehaviour instance);

    /// <summary>
    /// Hooks the callback onto whatever sequence the subclass returns, so the callback fires only
    /// if that sequence completes.
    /// </summary>
    public void Play(CombatTextBehaviour instance, TweenCallback onComplete) {
        PlaySequence(instance).OnComplete(onComplete);
    }
}
