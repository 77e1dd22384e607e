/*
 * Shows a toggleable list item for each mod flag passed to SetData, previews the reward for the
 * current picks, and reports the player's choice to listeners. SetData rebuilds the pooled items
 * only when the flag set changes, and Show resets the picks and the highlight. Toggling an item
 * XORs its flag into result, and UpdateView then recounts the picks to drive the preview and the
 * yes button. Submit sends (picked, result) through confirmationCallback, and Hide clears its
 * listeners, so they must be added again for each showing.
 */
using CatQuest.Game.MewGame;
using DG.Tweening;
using I2.Loc;
using Sigtrap.Relays;
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace CatQuest.Game.Meowdifier.UI
{
	public class MeowdifierSelectPanelViewController : BasePanelViewController
	{
		/// <summary>
		/// Joins the rewards name and the impossible suffix with a space; the form without a space
		/// is used for Japanese and both Chinese languages.
		/// </summary>
		private static readonly string impossibleRewardsStringFormat = "{0} {1}";

		private static readonly string impossibleRewardsStringFormat_Japanese = "{0}{1}";

		[SerializeField]
		private UnityEngine.UI.Button yesButton;

		[SerializeField]
		private UnityEngine.UI.ScrollRect scrollRect;

		[SerializeField]
		private GameObject listItemPrefab;

		[SerializeField]
		private BackButton backButton;

		[SerializeField]
		private GameObject refNoModPicked;

		[SerializeField]
		private GameObject refModRewards;

		[SerializeField]
		private Image imgModRewardIcon;

		[SerializeField]
		private TextMeshProUGUI txtModRewardCount;

		[SerializeField]
		private TextMeshProUGUI txtModRewardLevel;

		[SerializeField]
		private TextMeshProUGUI txtModRewardLabel;

		[SerializeField]
		private TextMeshProUGUI title;

		/// <summary>
		/// Pool of items that FirstInit grows and never shrinks; only the first activeFlagCount
		/// entries are live.
		/// </summary>
		private List<MeowdifiersSelectListItem> listItems = new List<MeowdifiersSelectListItem>(10);

		/// <summary>
		/// Listeners receive (pickedMod, result); Hide removes them all.
		/// </summary>
		private Relay<bool, MewGameFlags> confirmationCallback = new Relay<bool, MewGameFlags>();

		private const int DefaultSelectListSize = 10;

		/// <summary>
		/// Index into listItems of the highlighted item; ProcessInput indexes the list with it
		/// directly.
		/// </summary>
		private int selectionIndex;

		private ButtonHint[] buttonHints;

		/// <summary>
		/// Flag set that the items were last built for, compared in FirstInit to skip a rebuild.
		/// </summary>
		private MewGameFlags currentInitFlags;

		/// <summary>
		/// Flags toggled on so far; Show resets it to None.
		/// </summary>
		private MewGameFlags result;

		private int activeFlagCount;

		/// <summary>
		/// Set by UpdateView; Submit(true) refuses to dispatch while it is zero.
		/// </summary>
		private int currentSelectedModCount;

		/// <summary>
		/// Cached in Awake so PlayNegativeSubmit can restore scale and position before each shake,
		/// keeping repeated shakes from drifting.
		/// </summary>
		private Vector3 yesButton_cachedLocalScale;

		private Vector2 yesButton_cachedAnchoredPosition;

		private void Awake()
		{
			// Passing true also collects hints on inactive children.
			this.buttonHints = GetComponentsInChildren<ButtonHint>(true);
			InitializeSubmitButton();
			InitializeCloseButton();
			InitializeScrollRect();
		}

		/// <summary>
		/// Adds one item for each enum value, other than None and All, whose bits all lie in
		/// availableFlags, reusing pooled items in order. For example, three matching flags fill
		/// items 0 to 2 and set activeFlagCount to 3, and any older items stay hidden.
		/// </summary>
		private void FirstInit(MewGameFlags availableFlags)
		{
			if (this.currentInitFlags == availableFlags)
			{
				return;
			}
			// Hides every pooled item first, so items past the new count stay hidden.
			int i = 0;
			for (int count = this.listItems.Count; i < count; i++)
			{
				this.listItems[i].Hide();
			}
			i = 0;
			MewGameFlags[] values = (MewGameFlags[])Enum.GetValues(typeof(MewGameFlags));
			foreach (MewGameFlags flags in values)
			{
				switch (flags)
				{
				case MewGameFlags.None:
					continue;
				case MewGameFlags.All:
					continue;
				}
				if ((availableFlags & flags) == flags)
				{
					// Grows the pool until index i exists; new items start hidden and are shown
					// just below.
					while (i >= this.listItems.Count)
					{
						MeowdifiersSelectListItem component = UnityEngine.Object.Instantiate(this.listItemPrefab, this.scrollRect.content.transform).GetComponent<MeowdifiersSelectListItem>();
						component.FirstTimeInit();
						component.Hide();
						this.listItems.Add(component);
					}
					MeowdifiersSelectListItem currentItem = this.listItems[i];
					currentItem.SetItem(i, flags);
					currentItem.Show();
					// Items are reused on every rebuild, so the submit listener is cleared before
					// it is added.
					currentItem.OnMenuItemSubmit.RemoveListener(listItem_OnMenuItemSubmit);
					currentItem.OnMenuItemSubmit.AddListener(listItem_OnMenuItemSubmit);
					// On desktop, hovering moves the highlight to the hovered item. RemoveAll
					// keeps a reused item from stacking hover listeners, and the lambda captures
					// the currentItem of this pass.
					Platform platform = Contexts.sharedInstance.config.platform.value;
					if (platform == Platform.MacOS || platform == Platform.Windows)
					{
						currentItem.OnPointerEnterRelay.RemoveAll(true);
						currentItem.OnPointerEnterRelay.AddListener(delegate
						{
							selectionIndex = currentItem.Index;
							UpdateView();
							Contexts.sharedInstance.audio.CreateSFX(InventoryConfig.Instance.selectionChangedSFX);
						});
					}
					currentItem.overrideTextColors = true;
					currentItem.SetOverrideColors(InventoryConfig.Instance.titleScene.enabledColor, InventoryConfig.Instance.titleScene.selectedColor);
					i++;
				}
			}
			// Number of live items, used as the wrap range for navigation and as the UpdateView
			// loop bound.
			activeFlagCount = i;
			this.currentInitFlags = availableFlags;
			// Forces a layout pass so the items just shown are laid out before scrolling uses
			// them.
			Canvas.ForceUpdateCanvases();
		}

		/// <summary>
		/// Starts the panel hidden. The yes-button listener added here is removed by Teardown.
		/// </summary>
		public void Initialize()
		{
			baseCanvas.enabled = false;
			baseCanvasGroup.alpha = 0f;
			yesButton.OnPointerClickAsRelay().AddListener(yesButton_OnPointerClick);
		}

		public void Teardown()
		{
			yesButton.OnPointerClickAsRelay().RemoveListener(yesButton_OnPointerClick);
		}

		public override void Show()
		{
			Contexts.sharedInstance.audio.CreateSFX(Contexts.sharedInstance.config.gameConfig.value.messagePanelAppearSFX);
			Contexts.sharedInstance.input.ShowCursor();
			baseCanvas.enabled = true;
			baseCanvasGroup.alpha = 0f;
			// Fades in over 0.25 s from the alpha set just above.
			baseCanvasGroup.DOFade(1f, 0.25f);
			result = MewGameFlags.None;
			selectionIndex = 0;
			title.text = ScriptLocalization.Mew.REWARDS_NAME;
			UpdateView();
			// A value of 1 scrolls to the top, matching selectionIndex 0.
			scrollRect.verticalNormalizedPosition = 1f;
			buttonHints_UpdateView();
		}

		public override void Hide()
		{
			// The canvas is disabled only once the fade finishes, but the listeners are cleared at
			// once.
			baseCanvasGroup.DOFade(0f, 0.25f).OnComplete(delegate
			{
				baseCanvas.enabled = false;
			});
			CleanThis();
		}

		/// <summary>
		/// Submit(false) always dispatches, even with mods picked, and passes the current result
		/// along with false.
		/// </summary>
		private void CloseMenu()
		{
			Submit(false);
			Contexts.sharedInstance.audio.CreateSFX(InventoryConfig.Instance.buttonSFX);
		}

		private void CleanThis()
		{
			confirmationCallback.RemoveAll(true);
		}

		/// <summary>
		/// Confirming with no mod picked shakes the yes button instead of dispatching.
		/// </summary>
		private void Submit(bool pickedMod)
		{
			if (pickedMod && currentSelectedModCount == 0)
			{
				PlayNegativeSubmit();
			}
			else
			{
				confirmationCallback.Dispatch(pickedMod, result);
			}
		}

		private void buttonHints_UpdateView()
		{
			for (int i = 0; i < buttonHints.Length; i++)
			{
				buttonHints[i].UpdateView();
			}
		}

		private void yesButton_OnPointerClick(PointerEventData pointerEventData)
		{
			// Only a left click confirms.
			if (pointerEventData.button == PointerEventData.InputButton.Left)
			{
				Submit(true);
			}
		}

		/// <summary>
		/// XOR toggles the item's flag on or off. In the MewGame menu state the title gains the
		/// impossible suffix while all three of NakedPaws, LevelOne and PurreMagic are picked, and
		/// loses it when any one is dropped.
		/// </summary>
		private void listItem_OnMenuItemSubmit(MeowdifiersSelectListItem listItem)
		{
			result ^= listItem.Item;
			// Moves the highlight to the item that was submitted, which matters when a pointer
			// submits an item other than the highlighted one.
			selectionIndex = listItems.IndexOf(listItem);
			UpdateView();
			Contexts.sharedInstance.audio.CreateSFX(InventoryConfig.Instance.buttonSFX);
			if (Contexts.sharedInstance.gUI.menuState.value == MenuState.MewGame)
			{
				MewGameFlags mewGameFlags = MewGameFlags.NakedPaws | MewGameFlags.LevelOne | MewGameFlags.PurreMagic;
				string arg = (LocalizationManager.CurrentLanguage.Equals("Japanese") || LocalizationManager.CurrentLanguage.Equals("Chinese (Simplified)") || LocalizationManager.CurrentLanguage.Equals("Chinese (Traditional)")) ? impossibleRewardsStringFormat_Japanese : impossibleRewardsStringFormat;
				title.text = (result.HasFlag(mewGameFlags) ? string.Format(arg, ScriptLocalization.Mew.REWARDS_NAME, ScriptLocalization.Mew.IMPOSSIBLE) : ScriptLocalization.Mew.REWARDS_NAME);
			}
		}

		public void AddConfirmationCallback(Action<bool, MewGameFlags> callback)
		{
			if (callback != null)
			{
				confirmationCallback.AddListener(callback);
			}
		}

		/// <summary>
		/// Redraws every live item and counts the picks. An item counts as picked only when all of
		/// its bits are in result. With two picks the preview calls GetRewardObject(2, 0), which
		/// uses tier 2 and New Game Plus level 0.
		/// </summary>
		private void UpdateView()
		{
			currentSelectedModCount = 0;
			for (int i = 0; i < activeFlagCount; i++)
			{
				MeowdifiersSelectListItem meowdifiersSelectListItem = listItems[i];
				bool state = (result & meowdifiersSelectListItem.Item) == meowdifiersSelectListItem.Item;
				meowdifiersSelectListItem.SetSelected(i == selectionIndex);
				meowdifiersSelectListItem.OnSelected(i == selectionIndex);
				meowdifiersSelectListItem.SetState(state);
				meowdifiersSelectListItem.UpdateView();
				if (state)
				{
					currentSelectedModCount++;
				}
			}
			refNoModPicked.SetActive(currentSelectedModCount == 0);
			refModRewards.SetActive(currentSelectedModCount > 0);
			if (currentSelectedModCount > 0)
			{
				MewGameReward rewardObject = MewGameConstants.GetRewardObject(currentSelectedModCount, 0);
				txtModRewardLabel.text = MewGameConstants.GetRewardLabel(rewardObject);
				// Looks up the label font through a localization term, so the font follows the
				// current language.
				string termTranslation = LocalizationManager.GetTermTranslation("Asset/ChelaOne-Regular SDF");
				txtModRewardLabel.font = LocalizationManager.GetTranslatedObject<TMP_FontAsset>(termTranslation);
				txtModRewardLevel.text = rewardObject.rewardLevel.ToString();
				yesButton.interactable = true;
			}
			else
			{
				yesButton.interactable = false;
			}
			backButton.UpdateView();
			buttonHints_UpdateView();
		}

		public override void ProcessInput(int playerID, UIInputActions action)
		{
			// The highlighted item gets the first chance to consume the input; if it does, nothing
			// else runs.
			if (listItems[selectionIndex].HandleInput(playerID, action))
			{
				return;
			}
			switch (action)
			{
			case UIInputActions.Cancel:
				CloseMenu();
				break;
			case UIInputActions.Up:
				// Wraps upward. With 5 items, index 0 becomes (0 + 5 - 1) % 5 = 4, and index 3
				// becomes 2.
				selectionIndex = Mathf.Max(0, (selectionIndex + activeFlagCount - 1) % activeFlagCount);
				UpdateView();
				ScrollToSelection();
				Contexts.sharedInstance.audio.CreateSFX(InventoryConfig.Instance.selectionChangedSFX);
				break;
			case UIInputActions.Down:
				// Wraps downward. With 5 items, index 4 becomes (4 + 5 + 1) % 5 = 0.
				selectionIndex = Mathf.Min(activeFlagCount - 1, (selectionIndex + activeFlagCount + 1) % activeFlagCount);
				UpdateView();
				ScrollToSelection();
				Contexts.sharedInstance.audio.CreateSFX(InventoryConfig.Instance.selectionChangedSFX);
				break;
			case UIInputActions.Submit:
				Submit(true);
				break;
			}
		}

		private void InitializeSubmitButton()
		{
			yesButton_cachedLocalScale = yesButton.transform.localScale;
			yesButton_cachedAnchoredPosition = (yesButton.transform as RectTransform).anchoredPosition;
		}

		private void InitializeCloseButton()
		{
			backButton.OnMenuItemSubmit.RemoveAll(true);
			backButton.OnMenuItemSubmit.AddListener(CloseMenu);
		}

		/// <summary>
		/// Maps the index to a normalized position running from 1 at the top to 0 at the bottom.
		/// Index 2 of 5 gives 1 - 2 / 4 = 0.5. SetUpdate(true) makes the tween ignore the time
		/// scale.
		/// </summary>
		private void ScrollToSelection()
		{
			scrollRect.DOVerticalNormalizedPos(1f - (float)selectionIndex / (float)(activeFlagCount - 1), 0.2f).SetUpdate(true);
		}

		public void SetData(MewGameFlags availableMeowdifiers)
		{
			FirstInit(availableMeowdifiers);
		}

		/// <summary>
		/// On desktop, clamps scrolling at the edges and sets the mouse-wheel sensitivity to 100.
		/// </summary>
		private void InitializeScrollRect()
		{
			Platform platform = Contexts.sharedInstance.config.platform.value;
			if (platform == Platform.MacOS || platform == Platform.Windows)
			{
				scrollRect.movementType = ScrollRect.MovementType.Clamped;
				scrollRect.scrollSensitivity = 100f;
			}
		}

		/// <summary>
		/// Resets the button, then punches it 5 units sideways for 0.5 s, ignoring the time scale.
		/// The position is restored again when the punch ends.
		/// </summary>
		private void PlayNegativeSubmit()
		{
			RectTransform rectTransform = yesButton.transform as RectTransform;
			rectTransform.localScale = yesButton_cachedLocalScale;
			rectTransform.anchoredPosition = yesButton_cachedAnchoredPosition;
			rectTransform.DOPunchAnchorPos(new Vector2(5f, 0f), 0.5f).SetUpdate(true).OnComplete(delegate
			{
				rectTransform.anchoredPosition = yesButton_cachedAnchoredPosition;
			});
			Contexts.sharedInstance.audio.CreateSFX(InventoryConfig.Instance.buttonNegativeSFX);
		}
	}
}
