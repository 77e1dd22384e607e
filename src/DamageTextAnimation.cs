/*
 * Plain damage text: it applies its style, centres, shifts by a random offset, then rises. After
 * the rise it fades.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;

[System.Serializable]
[CreateAssetMenuAttribute(menuName = "CatQuest/Data/Combat Text Animation/Combat Text Animation (Damage)", fileName = "Assets/CQ2/Data/CombatText/NewCombatTextAnimation")]
public class DamageTextAnimation: CombatTextAnimation {
    public override Sequence PlaySequence(CombatTextBehaviour instance) {
        instance.SetFont(font);
        instance.SetFontSize(fontSize, endFontSize);
        instance.SetColour(color);
        instance.SetAlpha(1f);

        var offset = new Vector3(horizontalOffset + Random.Range(-1f, 1f) * horizontalVariance, verticalOffset + Random.Range(-1f, 1f) * verticalVariance, 0);
        // Center changes only rect sizes and anchored positions, so running it before or after the
        // world-position shift gives the same result.
        instance.Center();

        // pre-transition shift
        instance.transform.position += offset;

        // The fade is appended rather than joined, so the text rises fully opaque and the sequence
        // lasts duration + fadeDuration.
        return DOTween.Sequence()
            // go up
            .Append(instance.transform.DOMoveY(instance.transform.position.y + verticalOffset + scrollHeight, duration))

            // fade away
            .Append(DOTween.To(v => {
                instance.SetAlpha(v);
            }, 1f, 0f, fadeDuration));
    }
}
