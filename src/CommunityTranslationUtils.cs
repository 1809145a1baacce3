/*
 * Maps Unity SystemLanguage names to community translation sheet links. It also answers whether
 * the device language has a sheet and returns the link for a given language.
 */
using System.Collections.Generic;
using UnityEngine;

public class CommunityTranslationUtils {
    /// <summary>
    /// Keys are SystemLanguage enum names as ToString gives them, such as "Turkish", matching
    /// Application.systemLanguage.ToString() in the check below.
    /// </summary>
    public static Dictionary<string, string> availableLanguages = new Dictionary<string, string> {
        { SystemLanguage.Turkish.ToString(), "https://translations.example/sheets/sheet-01" },
        { SystemLanguage.Polish.ToString(), "https://translations.example/sheets/sheet-02" },
        { SystemLanguage.Thai.ToString(), "https://translations.example/sheets/sheet-03" },
        { SystemLanguage.Korean.ToString(),  "https://translations.example/sheets/sheet-04" },
        { SystemLanguage.Dutch.ToString(), "https://translations.example/sheets/sheet-05" },
        { SystemLanguage.Swedish.ToString(), "https://translations.example/sheets/sheet-06" },
        { SystemLanguage.Greek.ToString(), "https://translations.example/sheets/sheet-07" },
        { SystemLanguage.Czech.ToString(), "https://translations.example/sheets/sheet-08" },
        { SystemLanguage.Hungarian.ToString(), "https://translations.example/sheets/sheet-09" }
    };

    public static string globalTranslation = "https://translations.example/sheets/sheet-01";

    public static bool IsCurrentLanguageAvailableForCommunity() {
        return availableLanguages.ContainsKey(Application.systemLanguage.ToString());
    }

    public static string GetCommunityFileUrl(string language) {
        // The Dictionary indexer throws KeyNotFoundException for an unlisted language, so only
        // listed keys may be passed.
        return availableLanguages[language];
    }
}
