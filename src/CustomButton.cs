using UnityEngine.UI;

/// <summary>
/// Button of a selectable grid: A on the selected one clicks it when it is interactable.
/// </summary>
public class CustomButton : SelectableObject {

    public override void validateAction() {
        Button button = GetComponent<Button>();
        if (button != null && button.interactable) {
            button.onClick.Invoke();
        }
    }
}
