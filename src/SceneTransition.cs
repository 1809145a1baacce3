using UnityEngine.SceneManagement;

/// <summary>
/// Scene change (the fade itself is drawn by the default fader, see Fader).
/// </summary>
public class SceneTransition {

    public static void LoadScene(string sceneName) {
        SceneManager.LoadScene(sceneName);
    }
}
