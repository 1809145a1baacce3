/*
 * Moves a selection index over the grid with the pad's arrows: one step sideways, nbColumns steps
 * up or down, clamped to the first and last element. Only one arrow counts per frame, checked in
 * the order right, left, down, up. reloadNumberOfElements must run before the arrows can reach
 * anything, and refreshSelectedElement turns the index into the isSelected flags.
 */
using UnityEngine;

/// <summary>
/// Grid walked with a pad while it is the active one: its elements are the active SelectableObject under
/// it (nbColumns a line); the arrows move the selection.
/// </summary>
public class GridWithSelectableElements : MonoBehaviour {

    public bool isActive;
    public int nbColumns = 5;
    public int currentSelectedElement;
    private SelectableObject[] elements = new SelectableObject[0];

    void LateUpdate() {
        if (!isActive || !DevUtils.hasAGamePad() || RaycastDetector.isAnyPopupWithFocusOpened()) {
            return;
        }
        if (PlayerBindings.Instance.bindings.move.Right.WasPressed) {
            selectNext(1);
        } else if (PlayerBindings.Instance.bindings.move.Left.WasPressed) {
            selectPrevious(1);
        } else if (PlayerBindings.Instance.bindings.move.Down.WasPressed) {
            selectNext(nbColumns);
        } else if (PlayerBindings.Instance.bindings.move.Up.WasPressed) {
            selectPrevious(nbColumns);
        }
    }

    public void reloadNumberOfElements() {
        // GetComponentsInChildren returns only active components here, so hidden children are not
        // elements.
        elements = GetComponentsInChildren<SelectableObject>();
        if (currentSelectedElement >= elements.Length) {
            currentSelectedElement = Mathf.Max(0, elements.Length - 1);
        }
    }

    public void selectNext(int step) {
        // For example, with 12 elements, 5 columns and index 9, down gives min(14, 11) = 11. With
        // no elements the index stays 0.
        currentSelectedElement = Mathf.Min(currentSelectedElement + step, Mathf.Max(0, elements.Length - 1));
        refreshSelectedElement();
    }

    public void selectPrevious(int step) {
        currentSelectedElement = Mathf.Max(currentSelectedElement - step, 0);
        refreshSelectedElement();
    }

    public void refreshSelectedElement() {
        for (int i = 0; i < elements.Length; i++) {
            if (elements[i] != null) {
                // When the grid is inactive, this clears every flag.
                elements[i].isSelected = isActive && i == currentSelectedElement;
            }
        }
    }
}
