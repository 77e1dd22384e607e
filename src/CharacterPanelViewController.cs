/*
 * Switches a character panel between map, equipment and spell layouts by fading and sliding three
 * child views and a stats group. Init must run first: it sets the starting alpha and input flags
 * and records the stats group's resting local Y. SetDisplayMode later uses that Y, through
 * MoveFeatures, as the anchor for every slide target. All tweens use SetUpdate(true), so they run
 * on unscaled time and keep animating while the game is paused.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class CharacterPanelViewController : MonoBehaviour
{
    public enum DisplayMode
    {
        None,
        Map,
        Equipment,
        Spell,
    }

    public DetailViewController detailView;
    public EquipmentCharacterViewController characterView;
    public SpellDetailView spellView;
    public UIButtonViewController swapPanelButton;
    public CanvasGroup statsCanvasGroup;

    private RectTransform statsRect;
	/// <summary>
	/// Captured once in Init, and every slide target in MoveFeatures is an offset from it, so it
	/// must be the stats group's resting position.
	/// </summary>
	private float statsOriginalY;

	/// <summary>
	/// Starting at None means the first call with a real mode is not skipped by the equality check.
	/// </summary>
	private DisplayMode currentMode = DisplayMode.None;

    public void Init()
	{
		characterView.canvasGroup.alpha = 1f;

		spellView.canvasGroup.alpha = 0f;
		detailView.canvasGroup.alpha = 0f;
		characterView.canvasGroup.interactable = true;
		characterView.canvasGroup.blocksRaycasts = true;
		spellView.canvasGroup.interactable = false;
		spellView.canvasGroup.blocksRaycasts = false;

		statsRect = statsCanvasGroup.GetComponent<RectTransform>();
		statsOriginalY = statsRect.transform.localPosition.y;

	}

    public void MaskOn(bool on, float duration)
    {
        characterView.MaskOn(on, duration);
        spellView.MaskOn(on, duration);
        detailView.MaskOn(on, duration);
    }

    public void SetDisplayMode(DisplayMode mode)
    {
		// Repeat requests return early, so tweens already running for the current mode are not
		// restarted.
		if (mode == currentMode)
		{
			return;
		}

		currentMode = mode;

        // Killing running fades first stops a half-finished fade from the previous mode from
        // fighting the new ones.
        characterView.canvasGroup.DOKill();
        spellView.canvasGroup.DOKill();
        detailView.canvasGroup.DOKill();

        if (mode == DisplayMode.Equipment)
		{
			characterView.informationCanvasGroup.DOFade(1, 0.5f).SetUpdate(true);
			spellView.canvasGroup.DOFade(0, 0.5f).SetUpdate(true);
			statsCanvasGroup.DOFade(1, 0.5f).SetUpdate(true);
			detailView.canvasGroup.DOFade(1, 0.5f).SetUpdate(true);
			// Only the spell view's input flags change per mode; fading its alpha alone would
			// leave an invisible spell view still catching clicks.
			spellView.canvasGroup.interactable = false;
			spellView.canvasGroup.blocksRaycasts = false;
		}
		else if (mode == DisplayMode.Spell)
		{
			characterView.informationCanvasGroup.DOFade(0, 0.5f).SetUpdate(true);
			spellView.canvasGroup.DOFade(1, 0.5f).SetUpdate(true);
			statsCanvasGroup.DOFade(0, 0.5f).SetUpdate(true);
			detailView.canvasGroup.DOFade(1, 0.5f).SetUpdate(true);
			spellView.canvasGroup.interactable = true;
			spellView.canvasGroup.blocksRaycasts = true;
		}
		else
		{
			characterView.informationCanvasGroup.DOFade(1, 0.5f).SetUpdate(true);
			spellView.canvasGroup.DOFade(0, 0.5f).SetUpdate(true);
			statsCanvasGroup.DOFade(1, 0.5f).SetUpdate(true);
			detailView.canvasGroup.DOFade(0, 0.5f).SetUpdate(true);
			spellView.canvasGroup.interactable = false;
            spellView.canvasGroup.blocksRaycasts = false;
		}

        MoveFeatures();
    }

	/// <summary>
	/// Slides are relative to the stats height. With statsOriginalY 100 and height 80, Map puts
	/// stats at 20 and the character view at 100, and Equipment puts stats at 100 and the character
	/// view at 180. Spell moves only the character view, to 100, and None moves nothing.
	/// </summary>
	private void MoveFeatures()
	{
		float characterViewTargetY = 0f;
		float statsTargetY = 0f;

		switch (currentMode)
		{
			case DisplayMode.Map:
				float downDistance = statsRect.sizeDelta.y;

				statsTargetY = statsOriginalY - downDistance;
				statsCanvasGroup.transform.DOLocalMoveY(statsTargetY, 0.5f).SetEase(Ease.OutCubic).SetUpdate(true);

				characterViewTargetY = statsOriginalY;
				characterView.transform.DOLocalMoveY(characterViewTargetY, 0.5f).SetEase(Ease.OutCubic).SetUpdate(true);

				break;
			case DisplayMode.Spell:
				characterViewTargetY = statsOriginalY;
				characterView.transform.DOLocalMoveY(characterViewTargetY, 0.5f).SetEase(Ease.OutCubic).SetUpdate(true);

				break;
			case DisplayMode.Equipment:
				statsTargetY = statsOriginalY;
				statsCanvasGroup.transform.DOLocalMoveY(statsTargetY, 0.5f).SetEase(Ease.OutCubic).SetUpdate(true);

				float upDistance = statsRect.sizeDelta.y;
				characterViewTargetY = statsOriginalY + upDistance;
				characterView.transform.DOLocalMoveY(characterViewTargetY, 0.5f).SetEase(Ease.OutCubic).SetUpdate(true);

				break;
		}
	}
}
