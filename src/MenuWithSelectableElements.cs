using UnityEngine;

/// <summary>
/// Vertical menu walked with a pad: its elements are the ButtonMenuSelectable under it, in order; up and
/// down move the selection, which is the element at currentSelectedItem.
/// </summary>
public class MenuWithSelectableElements : MonoBehaviour {

    public int currentSelectedItem;

    void LateUpdate() {
        if (!DevUtils.hasAGamePad() || RaycastDetector.isAnyPopupWithFocusOpened()) {
            return;
        }
        if (PlayerBindings.Instance.bindings.move.Up.WasPressed) {
            select(currentSelectedItem - 1);
        } else if (PlayerBindings.Instance.bindings.move.Down.WasPressed) {
            select(currentSelectedItem + 1);
        }
    }

    private void select(int index) {
        int count = GetComponentsInChildren<ButtonMenuSelectable>().Length;
        currentSelectedItem = Mathf.Clamp(index, 0, count - 1);
        refreshSelectedElement();
    }

    public void refreshSelectedElement() {
        ButtonMenuSelectable[] elements = GetComponentsInChildren<ButtonMenuSelectable>();
        for (int i = 0; i < elements.Length; i++) {
            elements[i].isSelected = i == currentSelectedItem;
        }
    }
}
