/*
 * Damage-taken text: it sinks by scrollHeight while the font briefly grows and then shrinks and
 * fades. It writes only to the main mesh and does not call Center.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;

[System.Serializable]
[CreateAssetMenuAttribute(menuName = "CatQuest/Data/Combat Text Animation/Combat Text Animation (Damage Taken)", fileName = "Assets/CQ2/Data/CombatText/NewCombatTextAnimation")]
public class DamageTakenTextAnimation: CombatTextAnimation {
    public override Sequence PlaySequence(CombatTextBehaviour instance) {
        instance.textMesh.font = font;
        instance.textMesh.fontSize = fontSize;
        instance.textMesh.colorGradientPreset = color;
        instance.textMesh.alpha = 1f;

        // Subtracting scrollHeight moves the text down; the other animations add it and move the
        // text up.
        return DOTween.Sequence()
                     .Append(instance.transform.DOMoveY(instance.transform.position.y + verticalOffset - scrollHeight, duration))

                     // grow slightly
                     .Join(instance.textMesh.DOFontSize(1.05f * fontSize, duration * 0.4f).SetEase(Ease.OutCubic))

                     // shrink away
                     .Join(instance.textMesh.DOFontSize(0.1f * fontSize, duration * 0.9f).SetEase(Ease.InCubic).SetDelay(duration * 0.4f))

                     // fade away
                     .Join(DOTween.To(v => {
                        instance.textMesh.alpha = v;
                    }, 1f, 0f, duration).SetDelay(duration * 0.4f));
    }
}
