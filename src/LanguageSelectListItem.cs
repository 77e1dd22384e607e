/*
 * Shows one choice in the language list. SetLanguageCode stores a code, looks up its language
 * name, and shows the localized name in the language's own font, right to left for Arabic. A left
 * click, or the Submit action routed through HandleInput, dispatches OnMenuItemSubmit with this
 * item. Pointer listeners are attached in OnEnable and detached in OnDisable, and hover is
 * forwarded to OnPointerEnterRelay.
 */
using DG.Tweening;
using Sigtrap.Relays;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class LanguageSelectListItem : InventoryMenuItem {
	public Relay<LanguageSelectListItem> OnMenuItemSubmit = new Relay<LanguageSelectListItem>();
	[SerializeField]
	Button button;
	[SerializeField]
	TextMeshProUGUI tmp;
	[SerializeField]
	float transitionDuration;
	string language;
	string languageCode;

	void OnEnable()
	{
		button.OnPointerClickAsRelay().AddListener(button_OnPointerClick);
		button.OnPointerEnterAsRelay().AddListener(button_OnPointerEnter);
		button.OnPointerExitAsRelay().AddListener(button_OnPointerExit);
	}

	void OnDisable()
	{
		button.OnPointerClickAsRelay().RemoveListener(button_OnPointerClick);
		button.OnPointerEnterAsRelay().RemoveListener(button_OnPointerEnter);
		button.OnPointerExitAsRelay().RemoveListener(button_OnPointerExit);
	}

	void button_OnPointerEnter(PointerEventData pointerEventData)
	{
		OnPointerEnterRelay.Dispatch(pointerEventData);
	}

	void button_OnPointerExit(PointerEventData pointerEventData)
	{
	}

	void button_OnPointerClick(PointerEventData pointerEventData)
	{
		if (pointerEventData.button == PointerEventData.InputButton.Left)
		{
			Submit();
		}
	}

	public string GetLanguage()
	{
		return language;
	}

	public string GetLanguageCode()
	{
		return languageCode;
	}

	public void SetLanguageCode(string languageCode)
	{
		this.languageCode = languageCode;
		language = I2.Loc.LocalizationManager.GetLanguageFromCode(languageCode);
		string languageKey = string.Format("Script/LANGUAGENAME_{0}", languageCode);
		// Only Arabic counts as right to left. This flag picks both the translate call and the
		// text direction.
		bool rtl = language.Equals("Arabic");
		tmp.text = rtl ? LocalizationHelper.TranslateRTL(languageKey) : LocalizationHelper.TranslateLTR(languageKey);
		tmp.isRightToLeftText = rtl;
		// The term's translation names the font asset, which is then loaded as a TMP font.
		string font = I2.Loc.LocalizationManager.GetTermTranslation(string.Format("Asset/CHELA_{0}", languageCode));
		tmp.font = I2.Loc.LocalizationManager.GetTranslatedObject<TMP_FontAsset>(font);
	}

	public override void UpdateView()
	{
		Color color = isSelected ? selectedTextColor : normalTextColor;
		// Stops any running color tween, so quick selection changes don't overlap. The new tween
		// runs on unscaled time.
		tmp.DOKill();
		tmp.DOColor(color, transitionDuration).SetUpdate(true);
	}

	public override bool HandleInput(int playerId, UIInputActions action)
	{
		// Only Submit is consumed; other actions return false so the list can navigate.
		if (action == UIInputActions.Submit)
		{
			Submit();
			return true;
		}

		return false;
	}

	void Submit()
	{
		OnMenuItemSubmit.Dispatch(this);
	}
}
