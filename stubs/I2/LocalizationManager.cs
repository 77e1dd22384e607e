// Stand-in for I2 Localization (I2.Loc): language sources read from Resources/I2Languages.json and term lookup.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine;

namespace I2.Loc
{
    /// <summary>One language source: its languages (name and code) and its terms, one translation a language.</summary>
    public class LanguageSourceData
    {
        public List<string> languageNames = new List<string>();
        public List<string> languageCodes = new List<string>();
        public Dictionary<string, string[]> terms = new Dictionary<string, string[]>();

        /// <summary>Reads a source file: {"languages":[{"name","code"}], "terms":[{"term","translations":[...]}]}.</summary>
        internal static LanguageSourceData Load(string path)
        {
            var data = new LanguageSourceData();
            using (var doc = JsonDocument.Parse(File.ReadAllText(path)))
            {
                foreach (var lang in doc.RootElement.GetProperty("languages").EnumerateArray())
                {
                    data.languageNames.Add(lang.GetProperty("name").GetString());
                    data.languageCodes.Add(lang.GetProperty("code").GetString());
                }
                foreach (var term in doc.RootElement.GetProperty("terms").EnumerateArray())
                {
                    var list = new List<string>();
                    foreach (var t in term.GetProperty("translations").EnumerateArray()) list.Add(t.GetString());
                    data.terms[term.GetProperty("term").GetString()] = list.ToArray();
                }
            }
            return data;
        }
    }

    public static class LocalizationManager
    {
        public static List<LanguageSourceData> Sources = new List<LanguageSourceData>();
        private static string currentLanguage;
        private static string currentLanguageCode;

        /// <summary>Name of the language in use; setting a language that no source holds is ignored.</summary>
        public static string CurrentLanguage
        {
            get
            {
                InitializeIfNeeded();
                return currentLanguage;
            }
            set
            {
                InitializeIfNeeded();
                string code = GetLanguageCode(value);
                if (string.IsNullOrEmpty(code)) return;
                currentLanguage = value;
                currentLanguageCode = code;
            }
        }

        public static string CurrentLanguageCode
        {
            get
            {
                InitializeIfNeeded();
                return currentLanguageCode;
            }
        }

        /// <summary>Loads the language sources that ship with the game (Resources/I2Languages.json beside the assembly).</summary>
        public static void UpdateSources()
        {
            Sources.Clear();
            string path = Path.Combine(AppContext.BaseDirectory, "Resources", "I2Languages.json");
            if (File.Exists(path)) Sources.Add(LanguageSourceData.Load(path));
            if (currentLanguage == null && Sources.Count > 0 && Sources[0].languageNames.Count > 0)
            {
                currentLanguage = Sources[0].languageNames[0];
                currentLanguageCode = Sources[0].languageCodes[0];
            }
        }

        private static void InitializeIfNeeded()
        {
            if (Sources.Count == 0) UpdateSources();
        }

        public static List<string> GetAllLanguages(bool SkipDisabled = true)
        {
            InitializeIfNeeded();
            var result = new List<string>();
            foreach (var source in Sources)
            {
                foreach (var name in source.languageNames)
                {
                    if (!result.Contains(name)) result.Add(name);
                }
            }
            return result;
        }

        public static List<string> GetAllLanguagesCode(bool allowRegions = true, bool SkipDisabled = true)
        {
            InitializeIfNeeded();
            var result = new List<string>();
            foreach (var source in Sources)
            {
                foreach (var code in source.languageCodes)
                {
                    if (!result.Contains(code)) result.Add(code);
                }
            }
            return result;
        }

        /// <summary>Code of a language name, or an empty string when no source holds it.</summary>
        public static string GetLanguageCode(string language)
        {
            InitializeIfNeeded();
            foreach (var source in Sources)
            {
                int i = source.languageNames.IndexOf(language);
                if (i >= 0) return source.languageCodes[i];
            }
            return string.Empty;
        }

        /// <summary>Language name of a code, or null when no source holds it.</summary>
        public static string GetLanguageFromCode(string code, bool exactMatch = true)
        {
            InitializeIfNeeded();
            foreach (var source in Sources)
            {
                int i = source.languageCodes.IndexOf(code);
                if (i >= 0) return source.languageNames[i];
            }
            return null;
        }

        /// <summary>Translation of a term in the current language; null when the term or its translation is missing.</summary>
        public static string GetTranslation(string Term)
        {
            InitializeIfNeeded();
            if (Term == null) return null;
            foreach (var source in Sources)
            {
                string[] translations;
                if (!source.terms.TryGetValue(Term, out translations)) continue;
                int i = source.languageNames.IndexOf(currentLanguage);
                if (i >= 0 && i < translations.Length && !string.IsNullOrEmpty(translations[i])) return translations[i];
                return null;
            }
            return null;
        }

        public static string GetTermTranslation(string Term)
        {
            return GetTranslation(Term);
        }

        /// <summary>Translated asset by name; the art assets are not shipped, so none is found.</summary>
        public static T GetTranslatedObject<T>(string AssetName) where T : UnityEngine.Object
        {
            return null;
        }
    }

    /// <summary>Component that shows a term on its object.</summary>
    public class Localize : MonoBehaviour
    {
        public string Term { get; set; }
    }

    public static class I2Utils
    {
        public static string ReverseText(string source)
        {
            if (source == null) return null;
            var chars = source.ToCharArray();
            Array.Reverse(chars);
            return new string(chars);
        }
    }

    /// <summary>Editor popup of the terms of a category.</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class TermsPopupAttribute : PropertyAttribute
    {
        public string Filter;

        public TermsPopupAttribute(string filter = null)
        {
            Filter = filter;
        }
    }
}
