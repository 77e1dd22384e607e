/*
 * Builds a selectable list of every language the localization manager reports, and lets the player
 * move a highlight through it with up/down input or, on desktop, by hovering. Awake creates one
 * list item per language code. OnShow registers this view for UI input, reselects the current
 * language and scrolls to it, and OnHide unregisters it. Submitting an item applies its language.
 * Cancel and the back button do not hide the view themselves; they dispatch OnClose so that
 * listeners can close it.
 */
#define ENABLE_LOGGING

using System;
using DG.Tweening;
using I2.Loc;
using Sigtrap.Relays;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LanguageSelectViewController : BaseViewController, IUIInputListener {
	
	[SerializeField] private ScrollRect       scrollRect;
	[SerializeField] private GameObject       listItemPrefab;
	[SerializeField] private BackButton       backButton;
	
	private LanguageSelectListItem[] listItems;
	/// <summary>
	/// Index into listItems of the highlighted entry, kept in the same order as the language codes.
	/// </summary>
	private int                      selectionIndex;

	public Relay OnClose = new Relay();

#region Callbacks

	private void Awake() {
		canvas.enabled = true;
		
		var languageCodes = LocalizationManager.GetAllLanguagesCode();
		// IndexOf gives -1 when the current code is not in the list, so the selection falls back
		// to the first entry.
		selectionIndex = languageCodes.IndexOf(LocalizationManager.CurrentLanguageCode);
		if(selectionIndex < 0) {
			selectionIndex = 0;
		}
		
		listItems = new LanguageSelectListItem[languageCodes.Count];

		for(var i = 0; i < languageCodes.Count; i++) {
			var languageCode = languageCodes[i];
			
			var listItem = Instantiate(listItemPrefab, scrollRect.content.transform).GetComponent<LanguageSelectListItem>();
			listItem.SetLanguageCode(languageCode);
			listItems[i] = listItem;
			listItem.OnMenuItemSubmit.AddListener(listItem_OnMenuItemSubmit);

			var platform = Contexts.sharedInstance.config.platform.value;
			if(platform == Platform.MacOS || platform == Platform.Windows) {
				// Hover selection is wired only on desktop, where a mouse pointer moves the
				// highlight.
				listItem.OnPointerEnterRelay.AddListener(_ => {
					selectionIndex = Array.IndexOf(listItems, listItem);
					UpdateView();
					Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.selectionChangedSFX);
				});
			}

			listItem.overrideTextColors = true;
			listItem.SetOverrideColors(SingletonScriptableObject<InventoryConfig>.Instance.titleScene.enabledColor, SingletonScriptableObject<InventoryConfig>.Instance.titleScene.selectedColor);
		}
		
		// ensure canvas layout is updated before scrolling and what not, so it all works correctly
		Canvas.ForceUpdateCanvases();
		
		backButton.OnMenuItemSubmit.AddListener(Close);

		// The canvas stays enabled while the items are built so the layout can be computed, then
		// it is hidden until the view is shown.
		canvas.enabled  = false;
		canvasGroup.alpha = 0;
		
		InitializeScrollRect();
	}
	
	private void closeButton_OnPointerClick(PointerEventData pointerEventData) {
		if(pointerEventData.button == PointerEventData.InputButton.Left) {
			Close();
		}
	}

	protected override void OnShow() {
		Debug.Log("LanguageSelectViewController Enable");
		Contexts.sharedInstance.gUI.gUIBaseEntity.AddUIInputListener(this);
		
		var languageCodes = LocalizationManager.GetAllLanguagesCode();
		selectionIndex = languageCodes.IndexOf(LocalizationManager.CurrentLanguageCode);
		if(selectionIndex < 0) {
			selectionIndex = 0;
		}
		
		// do the view update AFTER we've set the selection index
		UpdateView();
		
		// A normalized position of 1 is the top of the list; with 5 items and index 2 this gives 1
		// - 2/4 = 0.5, the middle.
		scrollRect.verticalNormalizedPosition = 1 - (float)selectionIndex / (float)(listItems.Length - 1);
	}

	protected override void OnHide() {
		Debug.Log("LanguageSelectViewController Disable");
		
		Contexts.sharedInstance.gUI.gUIBaseEntity.RemoveUIInputListener(this, true);
	}

	/// <summary>
	/// Sets the highlight to the submitted item before applying its language, so a clicked item and
	/// a keyboard-submitted one end in the same state.
	/// </summary>
	private void listItem_OnMenuItemSubmit(LanguageSelectListItem listItem) {
		selectionIndex = Array.IndexOf(listItems, listItem);
		UpdateView();
		
		var language = listItem.GetLanguage();
		Debug.LogFormat("SetLanguage {0}", language);
		LocalizationHelper.SetLanguage(language);
		
		Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.buttonSFX);
	}
	
#endregion Callbacks
	
#region UI Update

	private void UpdateView() {
		for(var i = 0; i < listItems.Length; i++) {
			var listItem = listItems[i];
			listItem.SetLanguageCode(listItem.GetLanguageCode());
			listItem.SetSelected(i == selectionIndex);
			listItem.UpdateView();
		}
		
		backButton.UpdateView();
	}

#endregion UI Update
	
#region UI Input
	
	void IUIInputListener.OnUIInput(GUIEntity entity, int playerID, UIInputActions action) {
		
		// The highlighted item gets the input first; if it consumes the action, no navigation
		// happens.
		if(listItems[selectionIndex].HandleInput(playerID, action)) {
			return;
		}
		
		switch(action) {
			case UIInputActions.Up:
				// Wraps upward: with 4 items, index 0 becomes (0 + 3) % 4 = 3, the last entry.
				selectionIndex = Mathf.Max(0, (selectionIndex + listItems.Length - 1) % listItems.Length);
				UpdateView();
				ScrollToSelection();
				Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.selectionChangedSFX);
				break;
				
			case UIInputActions.Down:
				// Wraps downward: with 4 items, index 3 becomes (3 + 5) % 4 = 0, the first entry.
				selectionIndex = Mathf.Min(listItems.Length - 1, (selectionIndex + listItems.Length + 1) % listItems.Length);
				UpdateView();
				ScrollToSelection();
				Contexts.sharedInstance.audio.CreateSFX(SingletonScriptableObject<InventoryConfig>.Instance.selectionChangedSFX);
				break;
				
			case UIInputActions.Cancel:
				Close();
				break;
		}
	}

#endregion UI Input
	
#region Closing
	
	private void Close() {
		OnClose.Dispatch();
	}
	
#endregion Closing

#region Misc	

	private void ScrollToSelection() {
		// Tweens to the same normalized position used in OnShow over 0.2 seconds; SetUpdate(true)
		// makes the tween ignore Time.timeScale, so it still runs while the game is paused.
		scrollRect.DOVerticalNormalizedPos(1- (float)selectionIndex / (float)(listItems.Length - 1), 0.2f).SetUpdate(true);
	}
	
	private void InitializeScrollRect() {
		var platform = Contexts.sharedInstance.config.platform.value;
		if(platform == Platform.MacOS || platform == Platform.Windows) {
			// On desktop, clamped movement stops the list overscrolling, and the raised
			// sensitivity makes mouse-wheel scrolling move faster.
			scrollRect.movementType     = ScrollRect.MovementType.Clamped;
			scrollRect.scrollSensitivity = 100;
		}
	}
	
#endregion Misc
}
