/*
 * Shows a saving panel with its normal group active, then hides it after the configured saving
 * display duration.
 */
using DG.Tweening;
using UnityEngine;

public class SavingPanelViewController : BasePanelViewController
{
    [SerializeField]
    private GameObject normalGroup, demoGroup;

    public override void Show()
    {
        bool isDemo = false;
        normalGroup.SetActive(!isDemo);
        demoGroup.SetActive(isDemo);

        this.baseCanvas.enabled = true;
        // This sequence has no SetUpdate call, so unlike the other tweens here it follows the
        // game's time scale.
        DOTween.Sequence().AppendInterval(Contexts.sharedInstance.config.gameConfig.value.panelSystemData.savingDisplayDuration).AppendCallback(this.Hide);
    }

    public override void Hide()
    {
        base.Hide();
    }
}
