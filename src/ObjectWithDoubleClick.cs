using UnityEngine;

/// <summary>
/// Turns two clicks within DOUBLE_CLICK_DELAY seconds into OnDoubleClick.
/// </summary>
public class ObjectWithDoubleClick : MonoBehaviour {

    public static float DOUBLE_CLICK_DELAY = 0.3f;
    private float lastClickTime = -1;

    public virtual void OnDoubleClick() {
    }

    public void OnMouseUp() {
        OnMouseUp(false);
    }

    /// <summary>
    /// fromPointer: the click comes from the UI pointer events rather than from the mouse message.
    /// </summary>
    public void OnMouseUp(bool fromPointer) {
        if (lastClickTime >= 0 && Time.time - lastClickTime <= DOUBLE_CLICK_DELAY) {
            lastClickTime = -1;
            OnDoubleClick();
        } else {
            lastClickTime = Time.time;
        }
    }
}
