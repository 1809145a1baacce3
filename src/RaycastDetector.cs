using UnityEngine;

/// <summary>
/// Who has the input: a popup with focus is an active object tagged "PopupWindowWithFocus"; for a short
/// time after addSecInTimer every popup query answers true, so a press is not used twice.
/// </summary>
public class RaycastDetector {

    public static string POPUP_WITH_FOCUS_TAG = "PopupWindowWithFocus";
    private static float blockedUntil;

    public static bool isAnyPopupWithFocusOpened() {
        return isAnyPopupWithFocusOpened(null);
    }

    public static bool isAnyPopupWithFocusOpened(GameObject except) {
        if (Time.time < blockedUntil) {
            return true;
        }
        foreach (GameObject popup in GameObject.FindGameObjectsWithTag(POPUP_WITH_FOCUS_TAG)) {
            if (popup != except) {
                return true;
            }
        }
        return false;
    }

    public static bool hasAnyInfoContainerOpen(GameObject except) {
        foreach (InfoContainer infoContainer in Object.FindObjectsOfType<InfoContainer>()) {
            if (infoContainer.gameObject.activeInHierarchy && infoContainer.gameObject != except) {
                return true;
            }
        }
        return false;
    }

    public static void addSecInTimer(double seconds) {
        blockedUntil = Mathf.Max(blockedUntil, Time.time) + (float)seconds;
    }
}
