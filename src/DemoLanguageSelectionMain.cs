using UnityEngine;
using UnityEngine.SceneManagement;

public class DemoLanguageSelectionMain : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Saves the choice, reloads strings, then reopens the menu so texts show in the new language.
    /// </summary>
    public void ChangeLanguage(string lang)
    {
        PlayerModel.Instance.settings.preferedLanguage = lang;
        Strings.reloadForLang(lang);
        SceneTransition.LoadScene("MenuScene");
    }
}
