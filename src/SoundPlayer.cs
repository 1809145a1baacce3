using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays clickSound when its Button (if any) is clicked.
/// </summary>
public class SoundPlayer : MonoBehaviour {

    public string clickSound = "button_click";

    protected void Start() {
        Button button = GetComponent<Button>();
        if (button != null) {
            button.onClick.AddListener(playSound);
        }
    }

    public void playSound() {
        SoundHelper.Instance.play(clickSound);
    }
}
