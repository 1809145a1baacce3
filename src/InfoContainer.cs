using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Modal message window: showInfo sets the text and shows it; a click, A or B hides it unless it is a
/// blocker. actionAfterHide runs once, whenever the window is hidden (also by SetActive(false)).
/// </summary>
public class InfoContainer : MonoBehaviour {

    public Text infoText;
    public Action actionAfterHide;
    public bool isBlocker;
    private int shownFrame;

    protected void Start () {
    }

    protected void Update () {
        // The click or button that opened the window does not close it in the same frame.
        if (isBlocker || Time.frameCount == shownFrame) {
            return;
        }
        if (Input.GetMouseButtonUp(0) || PlayerBindings.Instance.bindings.A.WasPressed || PlayerBindings.Instance.bindings.B.WasPressed) {
            hide();
        }
    }

    public void showInfo(string text) {
        CancelInvoke("hide");
        infoText.text = text;
        gameObject.SetActive(true);
    }

    public void showInfoDuring(string text, float delay) {
        showInfo(text);
        Invoke("hide", delay);
    }

    public void hide() {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Nothing closes a blocker: no click, no pad button, no timer.
    /// </summary>
    public void setInfoWindowAsBlocker() {
        isBlocker = true;
        CancelInvoke("hide");
    }

    protected void OnEnable() {
        shownFrame = Time.frameCount;
    }

    protected void OnDisable() {
        // Only its own SetActive(false) counts as hiding, not a scene unload.
        if (!gameObject.activeSelf && actionAfterHide != null) {
            Action action = actionAfterHide;
            actionAfterHide = null;
            action();
        }
    }
}
