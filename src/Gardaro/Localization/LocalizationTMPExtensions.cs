/*
 * Extension methods that put localized text on a TextMeshPro label. Binding and unbinding go
 * through LocalizationHelper. Each text setter also copies LocalizationHelper's right-to-left flag
 * to the label, so its direction matches the current language.
 */
using TMPro;
using UnityEngine;

namespace Gardaro.Localization {
	public static class LocalizationTMPExtensions {
		public static void BindText(
			this TMP_Text tmp,
			string term
		) {
			LocalizationHelper.Bind(tmp, term);
		}

		public static void UnbindText(this TMP_Text tmp) {
			LocalizationHelper.Unbind(tmp);
		}

		public static void Translate(this TMP_Text tmp, string term) {
			tmp.text = LocalizationHelper.Translate(term);

			tmp.isRightToLeftText = LocalizationHelper.IsRightToLeft;
		}

		public static void SetTranslatedText(this TMP_Text tmp, string text)
		{
			tmp.text = text;

			tmp.isRightToLeftText = LocalizationHelper.IsRightToLeft;
		}

		public static void TranslateOrDefault(
			this TMP_Text tmp,
			string term,
			string text
		) {
			tmp.text = LocalizationHelper.TranslateOrDefault(term, text);

			tmp.isRightToLeftText = LocalizationHelper.IsRightToLeft;
		}
	}
}
