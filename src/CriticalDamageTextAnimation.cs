/*
 * Critical-hit text: it shifts by a random offset, centres, then punches and shakes in place.
 * After a pause it rises while fading. All timing and strength values come from the asset's
 * fields.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;

[System.Serializable]
[CreateAssetMenu(menuName = "CatQuest/Data/Combat Text Animation/Combat Text Animation (Critical Damage)", fileName = "Assets/CQ2/Data/CombatText/NewCombatTextAnimation")]
public class CriticalDamageTextAnimation: CombatTextAnimation {
    public float punchScaleDuration;
    public Vector3 punchScale;
    public float stickinessDelay;
    public float shakeDuration;
    public Vector3 shakeStrength;
    public int shakeVibrato;
    public float shakeRandomness;

    public override Sequence PlaySequence(CombatTextBehaviour instance) {
        instance.SetFont(font);
        instance.SetFontSize(fontSize, endFontSize);
        instance.SetColour(color);
        instance.SetAlpha(1f);

        // Random.Range(-1f, 1f) scales the variance both ways; for example, offset 0.5 with
        // variance 0.2 gives x between 0.3 and 0.7.
        var offset = new Vector3(horizontalOffset + Random.Range(-1f, 1f) * horizontalVariance, verticalOffset + Random.Range(-1f, 1f) * verticalVariance, 0);

        // pre-transition shift
        instance.transform.position += offset;

        // center the text
        instance.Center();

        // The rise target is read after the shift, so verticalOffset counts twice in the final
        // height: once in the offset and once here.
        return DOTween.Sequence()

            // do bounce
            .Append(instance.textMesh.transform.DOPunchScale(punchScale, punchScaleDuration, 10, 1f))
            .Join(instance.textMesh.transform.DOShakePosition(shakeDuration, shakeStrength, shakeVibrato, shakeRandomness))
            .AppendInterval(stickinessDelay)

            // go up
            .Append(instance.transform.DOMoveY(instance.transform.position.y + verticalOffset + scrollHeight, duration))

            // fade away
            .Join(DOTween.To(v => {
                instance.SetAlpha(v);
            }, 1f, 0f, fadeDuration));
    }
}
