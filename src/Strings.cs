using System.Collections.Generic;
using LitJson;
using UnityEngine;

/// <summary>
/// Texts of the game in the language of the settings (else the system's), read from
/// Resources/data/strings/&lt;Language&gt;.json (key -> text). A key missing in that language answers
/// the English text, else the key itself.
/// </summary>
public class Strings
{
    public static readonly string[] LANGUAGES = { "English", "French" };
    const string DEFAULT_LANGUAGE = "English";

    static string textsLanguage;
    static Dictionary<string, string> texts;
    static Dictionary<string, string> defaultTexts;

    public static string Get(string key)
    {
        if (key == null)
        {
            return "";
        }
        string lang = getCurrentLanguage();
        if (texts == null || textsLanguage != lang)
        {
            texts = LoadTexts(lang);
            textsLanguage = lang;
        }
        string text;
        if (texts.TryGetValue(key, out text))
        {
            return text;
        }
        if (defaultTexts == null)
        {
            defaultTexts = LoadTexts(DEFAULT_LANGUAGE);
        }
        return defaultTexts.TryGetValue(key, out text) ? text : key;
    }

    // the language in use: the one the settings prefer, else the system's, when the game has it, else English
    public static string getCurrentLanguage()
    {
        string prefered = PlayerModel.instance != null && PlayerModel.instance.settings != null ? PlayerModel.instance.settings.preferedLanguage : null;
        string lang = prefered ?? Application.systemLanguage.ToString();
        return System.Array.IndexOf(LANGUAGES, lang) >= 0 ? lang : DEFAULT_LANGUAGE;
    }

    // the settings prefer that language from now on (saved) and the texts follow
    public static void reloadForLang(string lang)
    {
        Settings settings = PlayerModel.Instance.settings;
        settings.preferedLanguage = lang;
        settings.Save();
        forceReload();
        Debug.Log("strings reloaded for " + getCurrentLanguage());
    }

    // reads the texts again
    public static void forceReload()
    {
        texts = null;
        defaultTexts = null;
    }

    static Dictionary<string, string> LoadTexts(string lang)
    {
        TextAsset asset = Resources.Load<TextAsset>("data/strings/" + lang);
        if (asset == null)
        {
            Debug.LogError("no strings for " + lang);
            return new Dictionary<string, string>();
        }
        return JsonMapper.ToObject<Dictionary<string, string>>(asset.text);
    }
}
