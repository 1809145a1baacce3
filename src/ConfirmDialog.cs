/*
 * load stores the action, rewires both buttons and notes the frame it was shown on. From the next
 * frame on, Update takes a pad A press as confirm and B as cancel.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Yes/no dialog: load shows the text of a key; confirm hides it and runs the action, cancel only hides it.
/// </summary>
public class ConfirmDialog : MonoBehaviour {

    public Text contentText;
    public Button confirmButton;
    public Button cancelButton;
    private Action actionOnConfirm;
    private int shownFrame;

    public void load(string key, Action actionOnConfirm) {
        this.actionOnConfirm = actionOnConfirm;
        contentText.text = Strings.Get(key);
        // Old listeners are cleared so that a dialog reused with load runs only the newest action,
        // and only once.
        confirmButton.onClick.RemoveAllListeners();
        confirmButton.onClick.AddListener(confirm);
        cancelButton.onClick.RemoveAllListeners();
        cancelButton.onClick.AddListener(cancel);
        shownFrame = Time.frameCount;
        gameObject.SetActive(true);
    }

    void Update() {
        // On the frame of showing, input is skipped so that the same A press that opened the
        // dialog is not also read as a confirm.
        if (Time.frameCount == shownFrame) {
            return;
        }
        if (PlayerBindings.Instance.bindings.A.WasPressed) {
            confirm();
        } else if (PlayerBindings.Instance.bindings.B.WasPressed) {
            cancel();
        }
    }

    public void confirm() {
        // The dialog hides before the action runs, so the action can call load and show it again.
        gameObject.SetActive(false);
        if (actionOnConfirm != null) {
            actionOnConfirm();
        }
    }

    public void cancel() {
        gameObject.SetActive(false);
    }
}
