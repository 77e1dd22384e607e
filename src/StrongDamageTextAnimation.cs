/*
 * Strong-damage text: it centres, shifts by a random offset and rises, with an optional punch and
 * an optional shake at the same time. It fades after the rise.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;

[System.Serializable]
[CreateAssetMenuAttribute(menuName = "CatQuest/Data/Combat Text Animation/Combat Text Animation (Strong Damage)", fileName = "Assets/CQ2/Data/CombatText/NewCombatTextAnimation")]
public class StrongDamageTextAnimation: CombatTextAnimation {
    public bool enablePunchScale;
    public float punchScaleDuration;
    public Vector3 punchScale;

    public bool enableShake;
    public float shakeDuration;
    public Vector3 shakeStrength;
    public int shakeVibrato;
    public float shakeRandomness;

    public override Sequence PlaySequence(CombatTextBehaviour instance) {
        instance.SetFont(font);
        instance.SetFontSize(fontSize, endFontSize);
        instance.SetColour(color);
        instance.SetAlpha(1f);

        // Example: verticalOffset 1 with variance 0.5 lifts the text between 0.5 and 1.5.
        var offset = new Vector3(horizontalOffset + Random.Range(-1f, 1f) * horizontalVariance, verticalOffset + Random.Range(-1f, 1f) * verticalVariance, 0);

        // pre-transition shift
        instance.Center();
        instance.transform.position += offset;

        var sequence = DOTween.Sequence();

        // go up
        sequence.Append(instance.transform.DOMoveY(instance.transform.position.y + verticalOffset + scrollHeight, duration));

        // Join starts these at the same moment as the rise; the punch always uses 10 vibrations
        // and elasticity 1.
        if(enablePunchScale) {
            sequence.Join(instance.textMesh.transform.DOPunchScale(punchScale, punchScaleDuration, 10, 1f));
        }

        if(enableShake) {
            sequence.Join(instance.textMesh.transform.DOShakePosition(shakeDuration, shakeStrength, shakeVibrato, shakeRandomness));
        }

        // fade away
        sequence.Append(DOTween.To(v => {
            instance.SetAlpha(v);
        }, 1f, 0f, fadeDuration));

        return sequence;
    }
}
