/*
 * Counts the gold and experience rewards up from 0 to their targets, then hides the panel. SetData
 * stores the targets, and Show resets both texts to "0" before starting one DOTween sequence. The
 * sequence waits fadeTime plus textAnimationDuration, writes the exact targets, waits 1.5 s and
 * calls Hide. Its OnUpdate refreshes both texts on every tween update.
 */
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class QuestCompletePanelViewController : BasePanelViewController
{
    public TextMeshProUGUI expValueText;
    public TextMeshProUGUI goldText;

    private float timeElapsed;

    private static string zero = "0";
    private int goldTargetValue;
    private int expTargetValue;
    public float textAnimationDuration;

    public void SetData(int gold, int exp) {
        goldTargetValue = gold;
        expTargetValue = exp;
    }

    void DoRewardAnimation() {
        timeElapsed = 0;
        // OnUpdate runs from the start of the sequence, so counting begins at once. The Finalise
        // callbacks then write exact values in place of the truncated intermediate ones.
        DOTween.Sequence()
            .AppendInterval(fadeTime)
            .AppendInterval(textAnimationDuration)
            .AppendCallback(FinaliseGold)
            .AppendCallback(FinaliseExperience)
            .AppendInterval(1.5f)
            .AppendCallback(() => Hide())
            .OnUpdate(() => UpdateText())
            ;
    }

    void UpdateExperience() {
        float experience = GetDisplayValue(expTargetValue);
        expValueText.text = ((int)experience).ToString();
    }

    void FinaliseExperience() {
        expValueText.text = expTargetValue.ToString();
    }

    void UpdateGold() {
        float gold = GetDisplayValue(goldTargetValue);
        goldText.text = ((int)gold).ToString();
    }

    void UpdateText() {
        UpdateGold();
        UpdateExperience();
    }

    void FinaliseGold() {
        goldText.text = goldTargetValue.ToString();
    }

    float GetDisplayValue(int targetValue) {
        // timeElapsed advances on each call, and UpdateText makes two calls per update. Mathf.Lerp
        // clamps its fraction, so the shown value never exceeds the target. For example, with
        // target 100, duration 2 and timeElapsed 1, it returns 50.
        timeElapsed += Time.deltaTime;
        return Mathf.Lerp(0, targetValue, timeElapsed / textAnimationDuration);
    }
    

    public override void Show()
    {
        expValueText.text = zero;
        goldText.text = zero;
        timeElapsed = 0;
        DoRewardAnimation();
        baseCanvas.enabled = true;
    }
}
