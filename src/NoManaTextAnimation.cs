/*
 * "No mana" text: it lifts by a fixed offset with no randomness, pops in size, then sinks while
 * fading. Only this animation in these files sets characterSpacing.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;

[System.Serializable]
[CreateAssetMenuAttribute(menuName = "CatQuest/Data/Combat Text Animation/Combat Text Animation (No Mana)", fileName = "Assets/CQ2/Data/CombatText/NewCombatTextAnimation")]
public class NoManaTextAnimation: CombatTextAnimation {
    public override Sequence PlaySequence(CombatTextBehaviour instance) {
        instance.textMesh.characterSpacing = characterSpacing;
        instance.textMesh.font = font;
        instance.textMesh.fontSize = fontSize;
        instance.textMesh.colorGradientPreset = color;
        instance.textMesh.alpha = 1f;

        var pos = instance.transform.position;
        pos.y += verticalOffset;
        instance.transform.position = pos;

        // Example: with duration 2, the text grows to 110% in 0.1 s and returns in 0.1 s. After
        // that it falls for 2 s while the fade joined to the fall runs for fadeDuration.
        return DOTween.Sequence().Append(instance.textMesh.DOFontSize(1.1f * fontSize, duration * 0.05f).SetEase(Ease.OutCubic))
                     .Append(instance.textMesh.DOFontSize(1f * fontSize, duration * 0.05f).SetEase(Ease.InCubic))

                     .Append(instance.transform.DOMoveY(instance.transform.position.y + verticalOffset - scrollHeight, duration).SetEase(Ease.InCubic))

                     // fade out
                     .Join(instance.textMesh.DOFade(0, fadeDuration).SetEase(Ease.InCubic));
    }
}
