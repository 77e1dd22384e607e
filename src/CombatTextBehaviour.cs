/*
 * A pooled floating combat text, made of a main text mesh and a second end mesh that is shown only
 * for XP text. An animation asset drives it through Play, using the setters and Center, and the
 * completion callback hands the instance back to whoever called Play. The pool hooks set the
 * sorting layer once, then reset the XP flag and the transform on each reuse.
 */
using DG.Tweening;
using Gardaro.Core;
using System;
using TMPro;
using UnityEngine;

using Com.LuisPedroFonseca.ProCamera2D;


public class CombatTextBehaviour : PoolableMonoBehaviour {
    static Vector3 zero = Vector3.zero;

    public TextMeshPro textMesh;
    public Transform transform;
    public TextMeshPro endMesh;
    public bool isXP;

    TweenCallback onCompleteTweenCallback;
    Action<CombatTextBehaviour> onComplete;

    void Awake() {
        transform = GetComponent<Transform>();
        // Cached once, so each Play passes the same delegate instead of allocating a new one.
        onCompleteTweenCallback = OnComplete;
    }

    /// <summary>
    /// Any callback stored by an earlier Play is replaced.
    /// </summary>
    public void Play(CombatTextAnimation animation, Action<CombatTextBehaviour> onComplete) {
        this.onComplete = onComplete;
        animation.Play(this, onCompleteTweenCallback);
    }

    void OnComplete() {
        onComplete?.Invoke(this);
    }

    public void SetFont(TMP_FontAsset font) {
        textMesh.font = font;
        endMesh.font = font;
    }

    /// <summary>
    /// If the second argument is left out, the end mesh gets size 0.
    /// </summary>
    public void SetFontSize(float fontSize, float endFontSize = 0) {
        textMesh.fontSize = fontSize;
        endMesh.fontSize = endFontSize;
    }

    public void SetColour(TMP_ColorGradient color) {
        textMesh.colorGradientPreset = endMesh.colorGradientPreset = color;
    }

    public void SetAlpha(float alpha) {
        textMesh.alpha = endMesh.alpha = alpha;
    }

    /// <summary>
    /// Example: preferred widths 1.0 and 0.5 with 0.06 spacing give xShift 1.56. The main text
    /// lands at -0.28 and the end mesh at 0.53, so the two centres are 0.81 apart, which is half of
    /// each width plus the spacing.
    /// </summary>
    public void Center() {
        var preferredSizeIndicator = textMesh.GetPreferredValues();
        textMesh.rectTransform.sizeDelta = preferredSizeIndicator;

        if(isXP) {
            endMesh.gameObject.SetActive(true);
            var preferredSize = endMesh.GetPreferredValues();
            endMesh.rectTransform.sizeDelta = preferredSize;

            float spacing = 0.06f;
            float xShift = preferredSizeIndicator.x + preferredSize.x + spacing;

            textMesh.rectTransform.anchoredPosition = new Vector2(preferredSizeIndicator.x / 2f - xShift / 2f, 0);

            endMesh.rectTransform.anchoredPosition = new Vector2(xShift / 2f - preferredSize.x / 2f, 0);
        } else {
            endMesh.gameObject.SetActive(false);
            textMesh.rectTransform.anchoredPosition = zero;
        }
    }

    #region PoolableMonoBehaviour implementation

    protected internal override void OnCreateInstance() {
        textMesh.sortingLayerID = Constants.SortingLayer.CombatText;
        endMesh.sortingLayerID = Constants.SortingLayer.CombatText;
    }

    protected internal override void OnGetInstance() {
        isXP = false;
        // Copies the camera's rotation so reused text is oriented like the camera; animations move
        // the position, so it is zeroed here.
        transform.eulerAngles = ProCamera2D.Instance.GameCamera.transform.eulerAngles;
        transform.localPosition = zero;
    }

    protected internal override void OnReturnInstance() {
        isXP = false;
        textMesh.isRightToLeftText = false;
    }

    #endregion
}
