using UnityEngine;

/// <summary>
/// Screen with a help window: openHelp shows its first page; with a pad, A turns the page and B closes it.
/// </summary>
public class SceneWithHelpWindow : SceneWithBack {

    public HelpWindow helpWindow;

    public void openHelp() {
        helpWindow.gameObject.SetActive(true);
    }

    public void Update() {
        if (HelpWindow.current == null) {
            return;
        }
        if (PlayerBindings.Instance.bindings.A.WasPressed) {
            HelpWindow.current.next();
        } else if (PlayerBindings.Instance.bindings.B.WasPressed) {
            HelpWindow.current.close();
        }
    }
}
