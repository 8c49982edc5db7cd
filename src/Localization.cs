/*
 * Keeps a key-to-text table per language, filled on first use from the Resources asset named
 * localization, together with the current language code. GetText and SetLang both call Load first.
 * Load also settles lang: it takes a code already set, or else the system language, and replaces
 * any code missing from the table with EN. SetLang then raises EventSetLang so listeners can
 * refresh their texts.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Texts per language from Resources "localization"; a language missing from the data falls back to EN.
/// </summary>
public static class Localization
{
    private const string DEFAULT_LANG = "EN";

    [Serializable]
    public class LocalizationData
    {
        public List<LocalizationLanguage> languages = new List<LocalizationLanguage>();
    }

    [Serializable]
    public class LocalizationLanguage
    {
        public string lang;
        public List<LocalizationText> texts = new List<LocalizationText>();
    }

    [Serializable]
    public class LocalizationText
    {
        public string key;
        public string value;
    }

    public static string lang;
    private static Dictionary<string, Dictionary<string, string>> languages;

    private static void Load()
    {
        // Load runs only once. After the first call the table exists even when the asset was
        // missing, so a missing asset is never looked for again.
        if (languages != null)
        {
            return;
        }
        languages = new Dictionary<string, Dictionary<string, string>>();
        var asset = Resources.Load<TextAsset>("localization");
        if (asset != null)
        {
            var data = JsonUtility.FromJson<LocalizationData>(asset.text);
            foreach (var language in data.languages)
            {
                var texts = new Dictionary<string, string>();
                foreach (var text in language.texts)
                {
                    // A later duplicate of a key, or of a language further down, overwrites the
                    // earlier one.
                    texts[text.key] = text.value;
                }
                languages[language.lang] = texts;
            }
        }
        // When the asset is missing the table is empty, so every code becomes EN and GetText
        // returns the keys themselves.
        lang = Supported(lang ?? LanguageHelper.Get2LetterISOCodeFromSystemLanguage());
    }

    private static string Supported(string code)
    {
        return languages.ContainsKey(code) ? code : DEFAULT_LANG;
    }

    /// <summary>
    /// The text of the current language, or the key itself when it has none.
    /// </summary>
    public static string GetText(string key)
    {
        Load();
        Dictionary<string, string> texts;
        string text;
        if (key != null && languages.TryGetValue(lang, out texts) && texts.TryGetValue(key, out text))
        {
            return text;
        }
        return key;
    }

    public static void SetLang(string code)
    {
        Load();
        lang = Supported(code);
        Events.instance.Raise(new EventSetLang());
    }
}
