using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Menu button: a locked one can't be clicked; unselected, it is dimmed like the other headers.
/// </summary>
public class MenuButton : MonoBehaviour {

    public bool isLocked;

    void LateUpdate() {
        Button button = GetComponent<Button>();
        if (button != null) {
            button.interactable = !isLocked;
        }
    }

    public void SetAsSelected() {
        setColor(new Color(1, 1, 1, 1));
    }

    public void SetAsUnselected() {
        setColor(new Color(0.5f, 0.5f, 0.5f, 0.8f));
    }

    private void setColor(Color color) {
        foreach (Graphic graphic in GetComponentsInChildren<Graphic>()) {
            graphic.color = color;
        }
    }
}
