using UnityEngine;

/// <summary>
/// One page of a help: pages are chained by previousWindow/nextWindow (null at the ends). next past the
/// last page closes the help; close hides the page and marks helpKey as read.
/// </summary>
public class HelpWindow : MonoBehaviour {

    public static HelpWindow current;

    public GameObject previousWindow;
    public GameObject nextWindow;
    public string helpKey;

    void OnEnable() {
        current = this;
    }

    void OnDisable() {
        if (current == this) {
            current = null;
        }
    }

    public void next() {
        if (nextWindow == null) {
            close();
            return;
        }
        gameObject.SetActive(false);
        nextWindow.SetActive(true);
    }

    public void previous() {
        if (previousWindow == null) {
            return;
        }
        gameObject.SetActive(false);
        previousWindow.SetActive(true);
    }

    public void close() {
        gameObject.SetActive(false);
        if (!string.IsNullOrEmpty(helpKey)) {
            HelpService.setHelpAsRead(helpKey);
        }
    }
}
