using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Scene change (the fade itself is drawn by the default fader).
/// </summary>
public class SceneTransition {

    public static void LoadScene(string sceneName) {
        Debug.Log("load scene " + sceneName + (Fader.isDefaultFader ? " with fade" : ""));
        SceneManager.LoadScene(sceneName);
    }
}
