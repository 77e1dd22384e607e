using DG.Tweening;
using TMPro;
using UnityEngine;

/// <summary>
/// Title card of a cave, dungeon or trial wave; hides itself after displayTime.
/// </summary>
public class CaveTitlePanelViewController : BasePanelViewController
{
    [SerializeField] TextMeshProUGUI titleText;
    /// <summary>
    /// Shown for trial waves that are not the last one.
    /// </summary>
    [SerializeField] GameObject waveGroup;
    [SerializeField] float displayTime = 3f;

    Sequence hideSequence;

    public void SetData(string title)
    {
        titleText.text = title;
        waveGroup.SetActive(false);
    }

    public void SetDataForTrial(string title, bool showWaveGroup)
    {
        titleText.text = title;
        waveGroup.SetActive(showWaveGroup);
    }

    public override void Show()
    {
        baseCanvas.enabled = true;

        hideSequence?.Kill();
        hideSequence = DOTween.Sequence()
            .AppendInterval(displayTime)
            .AppendCallback(Hide);
    }

    public override void Hide()
    {
        hideSequence?.Kill();
        hideSequence = null;
        base.Hide();
    }
}
