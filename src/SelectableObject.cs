/*
 * Base for selectable slots. Each frame, an A press on a selected, active object runs the
 * subclass's validateAction, and both optional highlight objects follow isSelected.
 */
using UnityEngine;
using UnityEngine.UI;

public abstract class SelectableObject : ObjectWithDoubleClick {
  
  public bool isSelected;
  public GameObject elementToDisplayIfSelected1;
  public GameObject elementToDisplayIfSelected2;

  public abstract void validateAction();

  public void LateUpdate() {
    if(PlayerBindings.Instance.bindings.A.WasPressed
        && isSelected
        && gameObject.activeInHierarchy) {
      validateAction();
		}
    if(elementToDisplayIfSelected1 != null) {
      elementToDisplayIfSelected1.SetActive(isSelected);
    }
    if(elementToDisplayIfSelected2 != null) {
      elementToDisplayIfSelected2.SetActive(isSelected);
    }
	}

}
