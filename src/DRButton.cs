using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Button of the game: a click (also OnMouseUp, for buttons outside the overlay or pressed with a pad)
/// plays the click sound and runs onClick when it is interactable.
/// </summary>
public class DRButton : Button {

    public static void playSoundClick() {
        SoundHelper.Instance.play("button_click");
    }

    public void OnMouseUp() {
        if (interactable) {
            playSoundClick();
            onClick.Invoke();
        }
    }
}
