/*
 * Offers a community translation for one language. LoadForLanguage stores the language and fills
 * the texts. The panel's actions then open that language's sheet, make it the preferred language
 * and reload MenuScene, or simply hide the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CommunityTranslationPropositionPanel : MonoBehaviour {
    public Text languageAvailableText;
    public Text changeLanguageText;

    /// <summary>
    /// Only LoadForLanguage sets this, and OpenCommunityFile and Accept read it, so LoadForLanguage
    /// must run first.
    /// </summary>
    string selectedLanguage;

    public void LoadForLanguage(string language) {
        this.selectedLanguage = language;

        if (changeLanguageText != null) {
            changeLanguageText.text = "Change to " + language;
        }

        languageAvailableText.text = language + " language is currently translated by community. You can already use the translation if you want or help the community";
    }

    public void OpenCommunityFile() {
        Application.OpenURL(CommunityTranslationUtils.GetCommunityFileUrl(this.selectedLanguage));
    }

    public void Accept() {
        PlayerModel.Instance.settings.preferedLanguage = this.selectedLanguage;
        SceneManager.LoadScene("MenuScene");
    }

    public void Cancel() {
        this.gameObject.SetActive(false);
    }
}
