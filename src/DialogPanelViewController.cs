/*
 * Shows a multi-speaker dialog as a speech bubble that pops in, reveals each line character by
 * character with periodic beep sounds, and advances on Submit input or a left click. SetData loads
 * the dialog and its first line, and Show resets the panel and scales the bubble in. When that
 * scale finishes, OnShow starts the typewriter tween. Next either finishes the typing at once or
 * moves the speaker and line indices on, and hides the panel after the last line. The
 * isDialogBoxAppearing and isDialogPlaying flags gate Next while animations run, and in two-player
 * mode the first player to press briefly holds control of the input.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

using Rewired;

using CatQuest.Data;
using Entitas;
using System;
using UnityEngine.EventSystems;
using Gardaro.Localization;

public class DialogPanelViewController : BasePanelViewController, IPointerClickHandler
{
	/// <summary>
	/// Bubble y anchor chosen in Initialize: this one when the panel UI scale is above 1,
	/// bigScreenAnchor otherwise.
	/// </summary>
	[SerializeField] float smallScreenAnchor = 140;
	[SerializeField] float bigScreenAnchor = 120;
	[SerializeField] Image panelBG;
	[SerializeField] RectTransform dialogBoxTransform;
	/// <summary>
	/// Target scale of every pop-in tween.
	/// </summary>
	Vector3 desiredScale = Vector3.one;

	[SerializeField] TextMeshProUGUI message;
	[SerializeField] TextMeshProUGUI speakerName;
	[SerializeField] StaticAnimation arrow;
	[SerializeField] LayoutElement bubbleLayoutElement;
	[SerializeField] Image speakerImage;
	[SerializeField] Image eyesImage;
	[SerializeField] Image mouthImage;
	[SerializeField] VerticalLayoutGroup verticalLayoutGroup;

	Tween tween;
	/// <summary>
	/// speakerIndex and lineIndex point at the line on screen; ended turns true only when the last
	/// line of the last speaker finishes typing.
	/// </summary>
	Dialog block;
	int speakerIndex, lineIndex;
	bool ended = false;

	/// <summary>
	/// Saved in Initialize and reused on each repositioning, since SetData and OnNext rewrite the
	/// whole anchored position.
	/// </summary>
	float bubbleYPos;
	bool isDialogBoxAppearing;

	/// <summary>
	/// True from the start of a typing tween until it completes; while true, Next only skips the
	/// typing.
	/// </summary>
	bool isDialogPlaying;

	/// <summary>
	/// Compared in OnNext to decide whether the bubble pops in again for the new line.
	/// </summary>
	string previousSpeaker;
	Dialog.Speaker.Side previousSide;

	ConfigContext configContext;

	/// <summary>
	/// Must run before SetData or Show, because configContext and bubbleYPos are set here. Example:
	/// a panel scale of 1.5 scales the whole panel by 1.5 and uses y = 140.
	/// </summary>
	public void Initialize()
	{
		Vector2 anchoredPosition = dialogBoxTransform.anchoredPosition;
		float uiScale = Contexts.sharedInstance.config.cameraPreset.value.uiScales.panels;
		if (uiScale > 1)
		{
			transform.localScale = Vector3.one * uiScale;

			anchoredPosition.y = smallScreenAnchor;
		}
		else
		{
			anchoredPosition.y = bigScreenAnchor;
		}
		dialogBoxTransform.anchoredPosition = anchoredPosition;

		bubbleYPos = dialogBoxTransform.anchoredPosition.y;
		configContext = Contexts.sharedInstance.config;
	}

	/// <summary>
	/// Shrinks the bubble to zero, then eases it to desiredScale on unscaled time so it also runs
	/// while the game is paused. On completion it clears the appearing flag, runs the callback,
	/// then starts typing.
	/// </summary>
	void ShowAnimation(Action onShow = null)
	{
		arrow.StartAnimation();
		dialogBoxTransform.localScale = Vector3.zero;
		isDialogBoxAppearing = true;
		dialogBoxTransform.DOScale(desiredScale, configContext.gameConfig.value.panelSystemData.dialogPanelShowTime).SetUpdate(true).SetEase(Ease.OutBack).OnComplete(() =>
		{
			isDialogBoxAppearing = false;
			if (onShow != null) onShow();
			OnShow();
		});
	}

	void HideAnimation(Action onHide = null)
	{
		arrow.EndAnimation();
		dialogBoxTransform.DOScale(Vector3.zero, configContext.gameConfig.value.panelSystemData.dialogPanelHideTime).SetUpdate(true).SetEase(Ease.InCubic).OnComplete(() =>
		{
			if (onHide != null) onHide();
		});
	}

	/// <summary>
	/// Needs at least one speaker with at least one line, since index 0 is read directly. Seeding
	/// previousSide and previousSpeaker means the second line re-pops the bubble only if its
	/// speaker differs from the first.
	/// </summary>
	public void SetData(Dialog block)
	{
		previousSide = block.speakers[0].side;
		previousSpeaker = LocalizationHelper.GetCharacterName(block.speakers[0].character);

		this.block = block;
		speakerIndex = 0;
		lineIndex = 0;
		ended = false;
		SetData(block.speakers[0], block.speakers[0].lines[0]);
	}

	/// <summary>
	/// Stops any running text tween and mirrors the background for right-side speakers. It also
	/// pins the bubble by its left or right corner. Example: preferredWidth 600 on the left side
	/// gives pivot (0,0) at x = -300.
	/// </summary>
	void SetData(Dialog.Speaker speaker, Dialog.Line line)
	{
		this.message.DOKill();
		this.message.text = string.Empty;

		bool isSpeakerPlayer = speaker.side == Dialog.Speaker.Side.Left;
		if (isSpeakerPlayer)
			panelBG.transform.DOScaleX(1, 0);
		else
			panelBG.transform.DOScaleX(-1, 0);

		dialogBoxTransform.pivot = new Vector2(isSpeakerPlayer ? 0 : 1, 0);
		dialogBoxTransform.anchoredPosition = new Vector2(bubbleLayoutElement.preferredWidth / 2 * (isSpeakerPlayer ? -1 : 1), bubbleYPos);

		if (LocalizationHelper.IsRightToLeft)
        {
			message.alignment = TextAlignmentOptions.TopRight;
			message.isRightToLeftText = true;
		}
        else
        {
			message.alignment = TextAlignmentOptions.TopLeft;
			message.isRightToLeftText = false;
		}

		message.TranslateOrDefault( line.term, line.text );

		// The text is loaded but kept invisible until OnShow's tween reveals it.
		message.maxVisibleCharacters = 0;
		speakerImage.transform.DOKill();
		// With no character, the portrait parts are hidden and speakerName is left with its
		// previous text.
		if (speaker.character == null)
		{
			speakerImage.enabled = false;
			eyesImage.enabled = false;
			mouthImage.enabled = false;
			return;
		}

		speakerName.SetTranslatedText( LocalizationHelper.GetCharacterName( speaker.character ) );
		speakerName.color = speaker.character.nameColor;

		if (speaker.character.basePortrait != null)
		{
			speakerImage.enabled = true;
			eyesImage.enabled = true;
			mouthImage.enabled = true;
			SetFaceAndExpression(speaker);
		}
		else
		{
			speakerImage.enabled = false;
			eyesImage.enabled = false;
			mouthImage.enabled = false;
		}
	}

	/// <summary>
	/// The portrait is set to native size and given an endless half-second yoyo between y scale 1
	/// and 0.95. Only the first expression set is used.
	/// </summary>
	void SetFaceAndExpression(Dialog.Speaker speaker)
	{
		Sprite basePortrait = speaker.character.basePortrait;
		speakerImage.sprite = basePortrait;
		speakerImage.SetNativeSize();
		speakerImage.transform.localScale = Vector3.one;
		speakerImage.transform.DOKill();
		speakerImage.transform.DOScaleY(0.95f, 0.5f).SetLoops(-1, LoopType.Yoyo);

		CharacterData.ExpressionSet expressionSet = speaker.character.expressionFeatures.Length > 0 ? speaker.character.expressionFeatures[0] : null;

		if (expressionSet == null)
		{
			eyesImage.enabled = false;
			mouthImage.enabled = false;
			return;
		}

		if (expressionSet.eyes != null)
		{
			eyesImage.sprite = expressionSet.eyes;
			eyesImage.SetNativeSize();

			Vector2 eyesImageSize = eyesImage.rectTransform.sizeDelta;
			// Converts the sprite's pixel pivot into a normalized pivot using the size set by
			// SetNativeSize, so a zero anchored position lands the sprite's pivot on the anchor.
			// Example: pivot (32,16) on 64×64 gives (0.5,0.25).
			Vector2 eyeImagePivot = new Vector2(expressionSet.eyes.pivot.x / eyesImageSize.x, expressionSet.eyes.pivot.y / eyesImageSize.y);

			eyesImage.rectTransform.pivot = eyeImagePivot;
			eyesImage.rectTransform.anchoredPosition = Vector3.zero;
		}
		else
			eyesImage.enabled = false;

		if (expressionSet.mouth != null)
		{
			mouthImage.sprite = expressionSet.mouth;
			mouthImage.SetNativeSize();

			Vector2 mouthImageSize = mouthImage.rectTransform.sizeDelta;
			Vector2 mouthImagePivot = new Vector2(expressionSet.mouth.pivot.x / mouthImageSize.x, expressionSet.mouth.pivot.y / mouthImageSize.y);

			mouthImage.rectTransform.pivot = mouthImagePivot;
			mouthImage.rectTransform.anchoredPosition = Vector3.zero;
		}
		else
			mouthImage.enabled = false;
	}

	/// <summary>
	/// Presses are ignored while the bubble is scaling in.
	/// </summary>
	public void Next()
	{
		if (isDialogBoxAppearing)
		{
			return;
		}

		if (isDialogPlaying)
		{
			if (tween.IsPlaying() && tween.ElapsedPercentage() < 1)
			{
				// Killing with complete runs OnComplete, which clears isDialogPlaying and sets the
				// input window. Zeroing the window afterwards lets the very next press advance.
				tween.Kill(true);
				message.maxVisibleCharacters = message.GetTextInfo(message.text).characterCount;

				timeAfterWhichPlayerCanNext = 0;
			}

			return;
		}

		// A press inside the post-typing window does not advance but clears the window, so the
		// following press does.
		if (Time.realtimeSinceStartup > timeAfterWhichPlayerCanNext)
		{
			// Moves on unless the last line of the last speaker is showing. Crossing to the next
			// speaker restarts lineIndex at 0.
			if ((speakerIndex != block.speakers.Length - 1 || lineIndex != block.speakers[speakerIndex].lines.Length - 1))
			{
				if (lineIndex == block.speakers[speakerIndex].lines.Length - 1)
				{
					lineIndex = 0;
					speakerIndex++;
				} else
				{
					lineIndex++;
				}

				SetData(block.speakers[speakerIndex], block.speakers[speakerIndex].lines[lineIndex]);
				OnNext();
			} else
			{
				Hide();
			}

			// Played for both advancing and hiding, not for ignored presses.
			Contexts.sharedInstance.audio.CreateSFX(InventoryConfig.Instance.buttonSFX);
		}
		else
			timeAfterWhichPlayerCanNext = 0;
	}

	public bool HasEnded()
	{
		return ended;
	}

	/// <summary>
	/// Duration is beepRate × ceil(characters / charsPerBeep). Example: 45 characters at 10 per
	/// beep gives 5 beeps, and at a 0.1 s interval the text takes 0.5 s. One beep plays immediately
	/// and the rest follow as elapsed time passes each interval, up to the beep count.
	/// </summary>
	void OnShow()
	{
		message.DOKill();
		TMP_TextInfo textInfo = message.GetTextInfo(message.text);

		float beepRate 	= configContext.gameConfig.value.panelSystemData.dialogBeepInterval; // # of seconds between beeps
		float charsPerBeep = configContext.gameConfig.value.panelSystemData.dialogCharsPerBeep; // # of characters needed per beep

		int beeps = Mathf.CeilToInt(textInfo.characterCount / charsPerBeep); 			// # of beeps needed to pay out in full intervals
		float elapsed 	= 0;          // elapsed time in sec.
		int beepCount 	= 0;          // # of beeps played so far. Do not beep if == beeps

		isDialogPlaying = true;
		elapsed = 0;
		beepCount = 1;
		Contexts.sharedInstance.audio.CreateSFX( Contexts.sharedInstance.config.gameConfig.value.dialogBeep );
		
		tween = message.DOMaxVisibleCharacters(textInfo.characterCount, beepRate * beeps)
			.SetUpdate(true)
			.SetEase(Ease.Linear)
			.OnUpdate(() =>
			{
				elapsed += Time.unscaledDeltaTime;

				if (elapsed > beepRate && beepCount < beeps) 
				{
					Contexts.sharedInstance.audio.CreateSFX( Contexts.sharedInstance.config.gameConfig.value.dialogBeep );
					// Subtracting instead of resetting keeps the leftover time, so beep spacing
					// does not drift with frame length.
					elapsed -= beepRate;
					beepCount++;
				}
			})
			.OnComplete(() =>
			{
				ended = speakerIndex == block.speakers.Length - 1 && lineIndex == block.speakers[speakerIndex].lines.Length - 1;

				isDialogPlaying = false;

				// Opens the window during which a press only clears it instead of advancing.
				timeAfterWhichPlayerCanNext = Time.realtimeSinceStartup + configContext.gameConfig.value.panelSystemData.textDisplayEndingInputWindow;
			});
	}

	/// <summary>
	/// SetData has already positioned the bubble. This pops it in again only when the side or
	/// speaker name changed; otherwise typing starts at once.
	/// </summary>
	void OnNext()
	{
		Dialog.Speaker.Side side = block.speakers[speakerIndex].side;
		string speaker = LocalizationHelper.GetCharacterName( block.speakers[speakerIndex].character );

		if (side != previousSide || speaker != previousSpeaker)
		{
			previousSide = side;
			previousSpeaker = speaker;

			bool isSpeakerPlayer = side == Dialog.Speaker.Side.Left;
			dialogBoxTransform.pivot = new Vector2(isSpeakerPlayer ? 0 : 1, 0);
			dialogBoxTransform.anchoredPosition = new Vector2(bubbleLayoutElement.preferredWidth / 2 * (isSpeakerPlayer ? -1 : 1), bubbleYPos);


			dialogBoxTransform.localScale = Vector2.zero;
			isDialogBoxAppearing = true;
			dialogBoxTransform.DOScale(desiredScale, configContext.gameConfig.value.panelSystemData.dialogPanelShowTime).SetUpdate(true).SetEase(Ease.OutBack).OnComplete(() =>
			{
				isDialogBoxAppearing = false;
				OnShow();
			});
		}
		else
		{
			OnShow();
		}
	}

	/// <summary>
	/// Stops tweens and hides the bubble at zero scale. Only speakerIndex is reset here; SetData
	/// resets both indices.
	/// </summary>
	public void ResetPanel()
	{
		isDialogBoxAppearing = false;
		isDialogPlaying = false;

		if (tween != null && tween.IsActive())
			tween.Kill();

		dialogBoxTransform.DOKill();
		dialogBoxTransform.localScale = Vector2.zero;
		speakerIndex = 0;
	}

	public override void Show()
	{
		ResetPanel();

		baseCanvas.enabled = true;
		ShowAnimation();
	}

	/// <summary>
	/// The scale-out tween starts, but base.Hide runs immediately without waiting for it.
	/// </summary>
	public override void Hide()
	{
		HideAnimation();

		base.Hide();
	}

	/// <summary>
	/// Two-player arbitration: the player holding control and whether another player may take it.
	/// </summary>
	bool allowOtherPlayerInput = true;
	int playerInControl;

	float timeAfterWhichPlayerCanNext;
	/// <summary>
	/// In two-player mode, a press while control is free claims it for 0.2 s of unscaled time, and
	/// presses from the other player during that time are dropped. Only Submit has an effect.
	/// </summary>
	public override void ProcessInput(int playerID, UIInputActions action)
	{
		if ( Contexts.sharedInstance.gameState.gameMode.value == GameMode.TwoPlayer ) 
		{
			if ( allowOtherPlayerInput ) 
			{
				allowOtherPlayerInput = false;
				playerInControl = playerID;
				DOTween.Sequence()
					.SetUpdate( true )
					.AppendInterval( 0.2f )
					.OnComplete( () =>
				{
					allowOtherPlayerInput = true;
				} );
			}
			else
			{
				if ( playerID != playerInControl )
					return;
			}
		}

		switch (action)
		{
			case UIInputActions.Submit:
				Next();
				break;
		}
	}

	public void OnPointerClick(PointerEventData eventData)
	{
		if (eventData.button != PointerEventData.InputButton.Left)
			return;

		Next();
	}
}
