/*
 * Shows a quest title banner: Show sets the main/side label, enables the canvas, plays the
 * "UI_GameOver" animator state and hides the panel after 3 seconds.
 */
using I2.Loc;
using TMPro;
using UnityEngine;
using DG.Tweening;
using Gardaro.Localization;

public class QuestTitlePanelViewController : BasePanelViewController
{
    [SerializeField] Animator animator;
    [SerializeField] TextMeshProUGUI titleText;
    [SerializeField] TextMeshProUGUI questTypeText;

    public bool isMainQuest;

    public void SetData(string title)
    {
        titleText.SetTranslatedText(title);
    }

    public override void Show()
    {
        // The label key depends on isMainQuest, so set isMainQuest before Show.
        questTypeText.Translate(isMainQuest ? "Script/MAIN_QUEST" : "Script/SIDE_QUEST");
        baseCanvas.enabled = true;

        DOTween.Sequence()
            .AppendCallback(() => {
                this.animator.Play(gameOverHash);
            })
            .AppendInterval(3f)
            .AppendCallback(() => {
                this.Hide();
            })
            ;
    }

    public override void Hide()
    {
        base.Hide();
    }

    /// <summary>
    /// Hashed once, so Play does not look up the state name on each Show.
    /// </summary>
    static int gameOverHash = Animator.StringToHash("UI_GameOver");
}
