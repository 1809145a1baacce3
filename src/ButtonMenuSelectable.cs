using UnityEngine;

/// <summary>
/// Element of a menu walked with a pad (MenuWithSelectableElements): A validates the selected element,
/// unless it is locked.
/// </summary>
public abstract class ButtonMenuSelectable : MonoBehaviour {

    public bool isSelected;
    public bool isLocked;

    public abstract void validateAction();

    public void Start() {
    }

    public void LateUpdate() {
        if (isSelected && !isLocked && gameObject.activeInHierarchy && PlayerBindings.Instance.bindings.A.WasPressed) {
            validateAction();
        }
    }
}
