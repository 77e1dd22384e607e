/*
 * Shows the player's new level as a localized title that fades in, then hides the panel three
 * seconds after showing it.
 */
using DG.Tweening;
using Gardaro.Audio;
using I2.Loc;
using UnityEngine;
using TMPro;

public class LevelUpPanelViewController : BasePanelViewController
{
	public TextMeshProUGUI levelText;
	public int level;
	public CanvasGroup titleCanvasGroup;

	public override void Hide()
	{
		base.Hide();
	}

	public override void Show()
	{
		titleCanvasGroup.alpha = 0;
		baseCanvas.enabled = true;

		// level must be set before Show, since it fills the localized format.
		levelText.text = string.Format(ScriptLocalization.Script.LEVEL_FORMAT, level);
		
		Sequence s = DOTween.Sequence()
			.AppendCallback(() =>
			{
				UIUtils.FadeInCanvasGroup(titleCanvasGroup, null, 3f);
			})
			.AppendInterval(3)
			.AppendCallback(() =>
		{
			Hide();
		});
	}
}
