/*
 * Each frame, presses okButton when the gamepad A button was pressed, unless no gamepad is
 * connected or the focused-popup check, given this object, reports one open.
 */
using UnityEngine;
using InControl;

public class InfoHeroicLockedForGamePad : MonoBehaviour
{
    public DRButton okButton;

    // Use this for initialization
    void Start()
    {
    }

    void LateUpdate()
    {
        if (RaycastDetector.isAnyPopupWithFocusOpened(this.gameObject))
        {
            return;
        }

        if (!DevUtils.hasAGamePad())
        {
            return;
        }
        if (PlayerBindings.Instance.bindings.A.WasPressed)
        {
            okButton.OnMouseUp();
        }
    }
}
